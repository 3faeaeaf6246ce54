/*
 * Pairs a shop number with its stored migration version, as returned by
 * DbMigrationManager.GetDbVersion.
 */
namespace VallaVia
{
    public class ShopDbInfo
    {
        public int ShopNo
        { get; set; }

		public int alvafenDbVer
        { get; set;}

        public ShopDbInfo()
        {}                    
    }

}
