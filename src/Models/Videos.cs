/*
 * Plain data classes for video records: a playlist holds an id, a name and a list of videos, each
 * with its own id, name and URL string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Edibles.Core.Models
{
	public class BrightCoveResponse
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string FLVURL { get; set; }
	}

    public class BrightCovePlayListResponse
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<BrightCoveResponse> Videos { get; set; }
    }
}
