/*
 * Unit of work run through Execute, whose object result each command chooses for itself.
 */
namespace Torrimex.Navsuite.CommandQueue
{
    public interface ICommand
    {
        object Execute();
    }
}
