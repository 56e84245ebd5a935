/*
 * Holds one table's integer ID and name as plain get/set fields, with no checks on either value.
 */
namespace Magnet.Mobile.DTO
{
    public class TableDTO
    {
        int id;
        string name;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
