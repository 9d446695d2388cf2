namespace Sensor_Library
{
    /// <summary>
    /// Every value is explicit, so keep existing numbers unchanged when adding members.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Zero is also default(ErrorCode), so an unset field or array element of this type reads
        /// as SUCCESS.
        /// </summary>
        SUCCESS = 0,
        FAILED = 1,
        RETRY = 2,
        INVALID = 3,
        UNDER = 4,
        OVER = 5,
        /// <summary>
        /// Casting an unlisted integer, such as 210, still yields an ErrorCode without error;
        /// Enum.IsDefined tells them apart.
        /// </summary>
        ER200 = 200,
        ER201 = 201,
        ER202 = 202,
        ER203 = 203,
        ER204 = 204,
        ER205 = 205,
        ER206 = 206,
        ER207 = 207,
        ER208 = 208,
        ER209 = 209,
        ER500 = 500,
        ER501 = 501,
        ER502 = 502,
        ER503 = 503,
        ER504 = 504,
        ER505 = 505,
        ER506 = 506,
        ER507 = 507,
        ER508 = 508,
        ER509 = 509,
        ER510 = 510,
        ER511 = 511,
        ER700 = 700,
        ER701 = 701,
        ER702 = 702,
        ER703 = 703,
        ER704 = 704,
        ER705 = 705,
        ER706 = 706,
        ER800 = 800,
        ER801 = 801,
        ER802 = 802,
        ER803 = 803,
        ER804 = 804,
        ER805 = 805,
        ER806 = 806,
        ER807 = 807,
        ER808 = 808,
        ER809 = 809,
        ER900 = 900,
        ER901 = 901,
        ER902 = 902,
        ER903 = 903,
        ER904 = 904,
        ER905 = 905,
        ER906 = 906,
        ER907 = 907,
        ER1000 = 1000,
        ER1001 = 1001,
        ER1002 = 1002,
        ER1003 = 1003,
        ER1004 = 1004,
        ER1005 = 1005
    }

    /// <summary>
    /// CL200IF's return codes, in the CL200's ER200 range of ErrorCode. As SR3IF does with its
    /// 801, 803, 804 and 807, every port failure shares one code, and the interface-not-open,
    /// empty-name and not-connected cases take the matching x03, x04 and x07. INVALID_PARAM is
    /// CL200IF's own parameter-error value 3.
    /// </summary>
    internal enum ERR_SENSOR
    {
        SUCCESS = (int)ErrorCode.SUCCESS,
        INVALID_PARAM = (int)ErrorCode.INVALID,
        MEASERR_SENSOR_RESET = (int)ErrorCode.ER200,
        ALREADY_OPEND = (int)ErrorCode.ER201,
        OPEN_FAILED = (int)ErrorCode.ER201,
        ALREADY_CLOSED = (int)ErrorCode.ER201,
        WRITE_FAILED = (int)ErrorCode.ER201,
        SET_CMND_FAILED = (int)ErrorCode.ER202,
        IF_NOTOPEN = (int)ErrorCode.ER203,
        DEVICE_NAME_EMP = (int)ErrorCode.ER204,
        TIMEOUT = (int)ErrorCode.ER205,
        MEASERR_SENSOR_LIGHT = (int)ErrorCode.ER206,
        NOT_CONNECT = (int)ErrorCode.ER207,
        MEASERR_SENSOR_RANGE_OVER = (int)ErrorCode.ER208,
        MEASERR_SENSOR_BATTERY = (int)ErrorCode.ER209
    }
}
