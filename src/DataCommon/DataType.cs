/*
 * Lists the data kinds that are backed up and restored, and maps each kind to a display name.
 */
namespace Torrimex.Navsuite.DataCommon
{
    public enum DataType
    {
        GlobalSettings,
        LocalSettings,
        DeviceData
    }

    public static class DataTypeConverter
    {
        public static string ToString(DataType type)
        {
            switch (type)
            {
                case DataType.GlobalSettings:
                    return "Global Settings";
                case DataType.LocalSettings:
                    return "Local Settings";
                // Covers DeviceData and any other value.
                default:
                    return "Routes, Tracks and Waypoints";
            }
        }
    }
}
