/*
 * A category entry; the nullable ParentID and the HasChildren flag place it in a parent and child
 * hierarchy.
 */
namespace Magnet.Mobile.DTO
{
    public class CategoryDTO
    {
        public int ID { get; set; }
        public int? ParentID { get; set; }
        public bool HasChildren { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public CategoryImageDTO Image { get; set; }
    }
}
