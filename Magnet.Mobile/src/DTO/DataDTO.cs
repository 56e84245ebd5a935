using Magnet.Mobile.DTO;

namespace Magnet.Mobile.DTO
{
#if OLDER_DTO_COPY // CategoryDTO is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Menu category with an optional image; Image can be null.
    /// </summary>
    public class CategoryDTO
    {
        #region ctor

        public CategoryDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public CategoryImageDTO Image { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // CategoryImageDTO is built from Magnet.Mobile.DTO/src
    public class CategoryImageDTO
    {
        #region ctor

        public CategoryImageDTO()
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both URLs come from the server; either can be null.
        /// </summary>
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // CategoryListResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Category list reply, bundled with branch status so the menu can show whether ordering is
    /// possible.
    /// </summary>
    public class CategoryListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<CategoryDTO> _categoryList;

        #endregion

        #region ctor

        public CategoryListResponse()
        {
        }

        public CategoryListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Can be null; it is not initialized lazily like CategoryList.
        /// </summary>
        public RestaurantStatusDTO RestaurantStatus { get; set; }

        public System.Collections.Generic.List<CategoryDTO> CategoryList
        {
            get
            {
                // Never returns null: a missing list becomes an empty one on first read.
                if (_categoryList == null)
                {
                    _categoryList = new System.Collections.Generic.List<CategoryDTO>();
                }
                return _categoryList;
            }
            set { _categoryList = value; }
        }

        #endregion
    }
#endif

    /// <summary>
    /// Product as shown in a list. UnitType and Status are raw bytes with no enum here.
    /// </summary>
    public class ProductDTO
    {
        #region ctor

        public ProductDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Flag carried so the client can treat alcohol categories differently.
        /// </summary>
        public bool CategoryIsAlcohol { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public byte UnitType { get; set; }
        public decimal Price { get; set; }
        public byte Status { get; set; }
        public ProductImageDTO Image { get; set; }
        public System.Collections.Generic.List<IngredientInfoDTO> IngredientInfo { get; set; }

        #endregion
    }

    /// <summary>
    /// Full product with options and images. Options and Images can be null; unlike the list
    /// replies, they are not initialized lazily.
    /// </summary>
    public class ProductDetailDTO
    {
        #region ctor

        public ProductDetailDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public decimal Price { get; set; }
        public byte Status { get; set; }
        public System.Collections.Generic.List<ProductOptionDTO> Options { get; set; }
        public System.Collections.Generic.List<ProductImageDTO> Images { get; set; }
        public System.Collections.Generic.List<ProductSizeDTO> Sizes { get; set; }

        #endregion
    }

#if OLDER_DTO_COPY // ProductDetailResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Product detail reply; ProductDetail is null on failure.
    /// </summary>
    public class ProductDetailResponse : BaseResponse
    {
        #region ctor

        public ProductDetailResponse()
        {
        }

        public ProductDetailResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public ProductDetailDTO ProductDetail { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // ProductImageDTO is built from Magnet.Mobile.DTO/src
    public class ProductImageDTO
    {
        #region ctor

        public ProductImageDTO()
        {
            
        }

        #endregion

        #region Properties

        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }

        #endregion
    }
#endif

#if OLDER_DTO_COPY // ProductListResponse is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Product list reply.
    /// </summary>
    public class ProductListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<ProductDTO> _productList;

        #endregion

        #region ctor

        public ProductListResponse()
        {
        }

        public ProductListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<ProductDTO> ProductList
        {
            get
            {
                // Never returns null: a missing list becomes an empty one on first read.
                if (_productList == null)
                {
                    _productList = new System.Collections.Generic.List<ProductDTO>();
                }
                return _productList;
            }
            set { _productList = value; }
        }

        #endregion
    }
#endif

    /// <summary>
    /// A choice group on a product. When IsMultiSelect is set, between MinSelected and MaxSelected
    /// values may be picked, for example 0 to 3 toppings; a MinSelected of 1 makes the choice
    /// mandatory.
    /// </summary>
    public class ProductOptionDTO
    {
        #region ctor

        public ProductOptionDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public int OptionID { get; set; }
        public string Name { get; set; }
        public bool IsMultiSelect { get; set; }
        public int MinSelected { get; set; }
        public int MaxSelected { get; set; }
        public System.Collections.Generic.List<ProductOptionValueDTO> Values { get; set; }

        #endregion
    }

    /// <summary>
    /// One selectable value; Price is the extra charge added to the product price.
    /// </summary>
    public class ProductOptionValueDTO
    {
        #region ctor

        public ProductOptionValueDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Set when this value is a combo's linked product (and size), added to the cart with it.
        /// </summary>
        public int? ProductID { get; set; }
        public int? ProductSizeID { get; set; }

        #endregion
    }

    /// <summary>
    /// Client-side copy of an option value that also tracks whether the user has selected it.
    /// </summary>
    public class SelectOptionValueDTO
    {
        #region ctor

        public SelectOptionValueDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public bool IsSelected { get; set; }

        #endregion
    }
}
