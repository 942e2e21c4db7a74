/*
 * Enumerations naming database engines and two date-time precision units.
 */
namespace DataResource
{
  public enum DatabaseType 
  {
    MSSQL, 
    MySQL, 
    SQLite
  };

  public enum DateTimeUnit
  {
    Second,
    MilliSecond
  }
}
