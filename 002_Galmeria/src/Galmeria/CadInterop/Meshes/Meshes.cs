/*
 * Empty interface naming the entity-to-mesh converter that the environment exposes.
 */
namespace Galmeria.CadInterop.Meshes
{
    public interface IEntityToMeshConverter
    {
    }
}
