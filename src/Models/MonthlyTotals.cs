/*
 * Holds three monthly figures, earnings, leg PV and PV, as settable doubles.
 */
namespace Edibles.Core.Models
{
	public class MonthlyTotals
	{
		public double Earnings { get; set; }
		public double LegPV { get; set; }
		public double PV { get; set; }

		public MonthlyTotals ()
		{
		}
	}
}
