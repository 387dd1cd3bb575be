/*
 * Restores a data kind from FactoryDefaults\<enum name> beside the executable, using the base
 * restore's delete-then-copy steps.
 */
using System;
using System.IO;
using Torrimex.Navsuite.DataCommon;

namespace Torrimex.Navsuite.DatabaseServerCommands
{
    public class RestoreFactoryDefaultsCommand : RestoreBackupDataCommand
    {
        public RestoreFactoryDefaultsCommand(DataType dataType)
            : base(dataType, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FactoryDefaults", dataType.ToString()))
        {
        }
    }
}
