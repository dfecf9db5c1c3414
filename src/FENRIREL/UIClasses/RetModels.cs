/*
 * Defines the JSON shapes used with Newtonsoft.Json: cRegKeyInput holds a serial number with
 * related values, and cRetModel pairs a return code with a cSerialDetail giving the serial's
 * status, type, activation date, valid days and machine count. The JsonProperty attributes fix the
 * short wire names, so renaming a C# property leaves the JSON unchanged, but changing an attribute
 * string breaks matching.
 */
using Newtonsoft.Json;
using System;

namespace FENRIREL.UIClasses
{
    [Serializable()]
    public sealed class cRetModel
    {
        public cRetModel() { }
        private cSerialDetail _SlInf;
        /// <summary>
        /// Starts at 1, so JSON without "ret" leaves RetCode at 1 rather than null.
        /// </summary>
        private int? _RetCode = 1;


        [JsonProperty("SlInf")]
        public cSerialDetail SerialInfo
        {
            get
            {
                return _SlInf;
            }
            set
            {
                _SlInf = value;
            }
        }

        [JsonProperty("ret")]
        public int? RetCode
        {
            get
            {
                return _RetCode;
            }
            set
            {
                _RetCode = value;
            }
        }
    }

    [Serializable()]
    public sealed class cSerialDetail
    {
        public cSerialDetail() { }

        /// <summary>
        /// Status is a non-nullable int defaulting to 0, so a missing "slst" reads as 0, while the
        /// other fields stay null.
        /// </summary>
        private int _SlStat = 0;
        private int? _SlDTy = null;
        private DateTime? _ExpDate = null;
        private int? _ValDays = null;
        private int? _isMacChanged = null;

        [JsonProperty("slst")]
        public int Status
        {
            get
            {
                return _SlStat;
            }
            set
            {
                _SlStat = value;
            }
        }
        [JsonProperty("slty")]
        public int? SerialType
        {
            get
            {
                return _SlDTy;
            }
            set
            {
                _SlDTy = value;
            }
        }
        /// <summary>
        /// Private and without JsonProperty, so the date is serialized only once, under "atd".
        /// </summary>
        private DateTime? atdate
        {
            get
            {
                return _ExpDate;
            }
            set
            {
                _ExpDate = value;
            }
        }

        [JsonProperty("atd")]
        public DateTime? ActivationDate
        {
            get
            {
                return atdate;
            }
            set
            {
                // SpecifyKind relabels the value as UTC without shifting it: 10:00 Local becomes
                // 10:00 Utc. Null passes through unchanged.
                atdate = (value.HasValue) ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : (DateTime?)value;
            }
        }

        [JsonProperty("vd")]
        public int? ValidDays
        {
            get
            {
                return _ValDays;
            }
            set
            {
                _ValDays = value;
            }
        }
        [JsonProperty("mct")]
        public int? MachineCount
        {
            get
            {
                return _isMacChanged;
            }
            set
            {
                _isMacChanged = value;
            }
        }
    }
    [Serializable()]
    public sealed class cRegKeyInput
    {
        public cRegKeyInput() { }
        /// <summary>
        /// pid, mcacrc and insdt carry no JsonProperty, so they go out under their property names.
        /// </summary>
        public string pid { get; set; }
        [JsonProperty("srl")]
        public string SerialNumber { get; set; }
        public string mcacrc { get; set; }
        public int insdt { get; set; }
    }

}
