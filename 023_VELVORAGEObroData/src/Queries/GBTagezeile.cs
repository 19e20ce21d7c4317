/*
 * Builds SQL fragments that join GBTätigkeitsart under the alias infoFilter onto a GBTagezeile
 * alias. The filter variant adds Info=0, so with the default alias it ends 'AND
 * infoFilter.Info=0'. Both fragments use the same alias, so only one of them fits into a single
 * query.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    public class GBTagezeile
    {
        public static readonly string AliasInfoFilter = "infoFilter";
        public static readonly string InfoColumn = "Info";

        public static string GetJoinForAbzurechnendeStunden(string alias = "GBTagezeile")
        {
            return @$"JOIN GBTätigkeitsart {AliasInfoFilter} ON {AliasInfoFilter}.ID={alias}.#Tätigkeitsart";
        }

        public static string GetFilterForAbzurechnendeStunden(string alias = "GBTagezeile")
        {
            return @$"JOIN GBTätigkeitsart {AliasInfoFilter} ON {AliasInfoFilter}.ID={alias}.#Tätigkeitsart AND {FilterForNoInfo(AliasInfoFilter)}";
        }

        public static string FilterForNoInfo(string alias = "GBTätigkeitsart")
        {
            return @$"{alias}.{InfoColumn}=0";
        }

    }
}
