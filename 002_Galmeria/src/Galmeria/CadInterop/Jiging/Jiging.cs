/*
 * Empty interfaces naming the jig factory and jig controller services.
 */
namespace Galmeria.CadInterop.Jiging
{
    public interface IJigFactory
    {
    }

    public interface IJigController
    {
    }
}
