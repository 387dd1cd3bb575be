/*
 * Returns a fixed schema version number for each data kind; DeviceData and any unlisted value
 * share the default.
 */
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.DatabaseServer
{
    public static class DatabaseVersion
    {
        public static int GetDataSchemaVersion(DataType dataType)
        {
            switch (dataType)
            {
                case DataType.GlobalSettings:
                    return 12;
                case DataType.LocalSettings:
                    return 7;
                default:
                    return 4;
            }
        }
    }
}
