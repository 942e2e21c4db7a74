/*
 * Implementations hand out a DbProvider through a single creation method.
 */
namespace DataResource
{
  public interface IDbProviderFactory
  {
    DbProvider CreateDbProvider();
  }
}
