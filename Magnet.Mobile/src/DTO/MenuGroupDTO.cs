/*
 * Named menu group that is itself the list of its products, so a grouped list view can bind to it
 * directly.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
    public class MenuGroupDTO : List<ProductDTO>
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string WideImageUrl { get; set; }

        /// <summary>
        /// The base constructor copies the given products into this list; a null products argument
        /// makes the base constructor throw.
        /// </summary>
        public MenuGroupDTO(int id, string name, string description, string wideImageUrl, List<ProductDTO> products)
            : base(products)
        {
            this.ID = id;
            this.Name = name;
            this.Description = description;
            this.WideImageUrl = wideImageUrl;
        }
    }
}
