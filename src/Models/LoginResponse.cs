/*
 * Data classes that XmlSerializer fills from the LoginResponse element that the login activity
 * extracts. Each property maps to a child element of the same name, and every value, including
 * Result and the IsESig flags, is kept as a string. MessageInformation nests a Message whose
 * FriendlyMessage is shown when Result is false.
 */
using System;
using System.Xml.Serialization;

namespace Edibles.Core.Models {
    [Serializable()]
    [XmlRoot("LoginResponse")]
    public class LoginResponse {

        [XmlElement("MessageInformation")]
        public MessageInformation MessageInformation { get; set; }

        [XmlElement("Result")]
        public string Result { get; set; }

        [XmlElement("CustomerNumber")]
        public string CustomerNumber { get; set; }

        [XmlElement("OrganizationUserType")]
        public string OrganizationUserType { get; set; }

        [XmlElement("BusinessNatureType")]
        public string BusinessNatureType { get; set; }

        [XmlElement("CountryCode")]
        public string CountryCode { get; set; }

        [XmlElement("WebSiteBuildVersion")]
        public string WebSiteBuildVersion { get; set; }

        [XmlElement("IsESigQualified")]
        public string IsESigQualified { get; set; }

        [XmlElement("IsESigGracePeriodEnding")]
        public string IsESigGracePeriodEnding { get; set; }

    }

    public class MessageInformation {
        public Message Message { get; set; }
    }

    public class Message {
        public string Category { get; set; }
        public string Code { get; set; }
        public string FriendlyMessage { get; set; }
        public string SystemMessage { get; set; }
    }

}
