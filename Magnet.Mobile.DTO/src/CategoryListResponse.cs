/*
 * A BaseResponse that carries categories together with order methods, each with its working hours
 * and status.
 */
namespace Magnet.Mobile.DTO
{
    using System.Collections.Generic;

    public class CategoryListResponse : BaseResponse
    {
        /// <summary>
        /// A plain auto-property: unlike CategoryList it is not lazily created, so it can be null.
        /// </summary>
        public List<OrderMethodDTO> OrderMethods { get; set; }
        List<CategoryDTO> _categoryList;
        public List<CategoryDTO> CategoryList
        {
            // Creates an empty list on first read if none was set.
            get
            {
                if (_categoryList == null)
                {
                    _categoryList = new List<CategoryDTO>();
                }
                return _categoryList;
            }
            set => _categoryList = value;
        }

        public CategoryListResponse()
        {
        }

        public CategoryListResponse(ushort errorCode, string message = null) : base(errorCode, message)
        {
        }
    }
}
