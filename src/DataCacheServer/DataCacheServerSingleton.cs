/*
 * Runs a command and turns any exception it throws into an out parameter with a null result.
 */
using System;
using Torrimex.Navsuite.CommandQueue;

namespace Torrimex.Navsuite.DataCacheServer
{
    public class DataCacheServerSingleton
    {
        public static readonly DataCacheServerSingleton Instance = new DataCacheServerSingleton();

        public object TryExecuteCommand(ICommand command, out Exception exception)
        {
            exception = null;
            try
            {
                return command.Execute();
            }
            catch (Exception e)
            {
                exception = e;
                // A null result alone does not signal failure, since a command may itself return
                // null; only the exception tells the two apart.
                return null;
            }
        }
    }
}
