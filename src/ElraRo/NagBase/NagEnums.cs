using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;

namespace ElraRo.NagBase
{
    public enum eAppDiscount
    {
        /// <summary>
        /// Apply No Discount
        /// </summary>
        [XmlEnumAttribute("0")]
        None,

        /// <summary>
        /// Apply 10% Discount
        /// </summary>
        [XmlEnumAttribute("1")]
        Discount_10,

        /// <summary>
        /// Apply 20% Discount
        /// </summary>
        [XmlEnumAttribute("2")]
        Discount_20,

        /// <summary>
        /// Apply 25% Discount
        /// </summary>
        [XmlEnumAttribute("3")]
        Discount_25,

        /// <summary>
        /// Apply 40% Discount
        /// </summary>
        [XmlEnumAttribute("4")]
        Discount_40,

        /// <summary>
        /// Apply 50% Discount
        /// </summary>
        [XmlEnumAttribute("5")]
        Discount_50,

        /// <summary>
        /// Apply 60% Discount
        /// </summary>
        [XmlEnumAttribute("6")]
        Discount_60,

        /// <summary>
        /// Apply 75% Discount
        /// </summary>
        [XmlEnumAttribute("7")]
        Discount_75,

        /// <summary>
        /// Apply 80% Discount
        /// </summary>
        [XmlEnumAttribute("8")]
        Discount_80,

        /// <summary>
        /// Apply 90% Discount
        /// </summary>
        [XmlEnumAttribute("9")]
        Discount_90,
    }

    public enum eNagType
    {
        /// <summary>
        /// None
        /// </summary>
        [XmlEnumAttribute("0")]
        None,

        /// <summary>
        /// Startup
        /// </summary>
        [XmlEnumAttribute("1")]
        Startup,

        /// <summary>
        /// Detailed Scan Results
        /// </summary>
        [XmlEnumAttribute("2")]
        StartupDetail,

        /// <summary>
        /// Discount
        /// </summary>
        [XmlEnumAttribute("3")]
        Discount,

        /// <summary>
        /// ServiceCenter
        /// </summary>
        [XmlEnumAttribute("4")]
        Center,

        /// <summary>
        /// Massive Efficiency
        /// </summary>
        [XmlEnumAttribute("5")]
        CenterDetail,

        /// <summary>
        /// MessiveUpdate Nag
        /// </summary>
        [XmlEnumAttribute("6")]
        Massive,

        /// <summary>
        /// Others
        /// </summary>
        [XmlEnumAttribute("7")]
        Others
    }
    
    public enum eNagTypeOthers
    {
        None,
        Malware,
        JunkPrivacy,
    }
}
