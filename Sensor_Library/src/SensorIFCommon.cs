namespace Sensor_Library
{
    /// <summary>
    /// Return codes SensorLib gives itself, for any device: an unhandled device type and a data
    /// type the device cannot deliver.
    /// </summary>
    internal static class SensorIFCommon
    {
        public const int RC_ERR_COMMON = (int)ErrorCode.FAILED;
        public const int RC_ERR_DATATYPE = (int)ErrorCode.INVALID;
    }
}
