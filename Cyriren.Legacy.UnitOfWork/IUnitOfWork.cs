/*
 * A single Commit, which callers invoke once their work is done.
 */
namespace Cyriren.Legacy.UnitOfWork
{
    public interface IUnitOfWork
    {
        void Commit();
    }
}
