namespace Magnet.Mobile.DTO
{
    /// <summary>
    /// City of a restaurant branch.
    /// </summary>
    public class CityDTO
    {
        #region ctor

        public CityDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }

        #endregion
    }

    /// <summary>
    /// Payment option of a branch; PaymentType matches the PaymentType enum values 1 to 4.
    /// </summary>
    public class PaymentMethodDTO
    {
        #region ctor

        public PaymentMethodDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public byte PaymentType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public PaymentMethodType PaymentMethodType { get; set; }
        public bool IsDefault { get; set; }
        public PaymentMethodConfigurationDTO Configuration { get; set; }

        #endregion
    }

    /// <summary>
    /// Restaurant branch. The list properties are not initialized and can be null.
    /// </summary>
    public class RestaurantDTO
    {
        #region ctor

        public RestaurantDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public CityDTO City { get; set; }
        public decimal Latitude { get; set; }
        /// <summary>
        /// Spelled this way in the payload; renaming it breaks deserialization.
        /// </summary>
        public decimal Longtitude { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Website { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Delivery time as a short; the unit is set by the server.
        /// </summary>
        public short DeliveryDuration { get; set; }
        /// <summary>
        /// Raw bytes matching the DeliveryType enum: 1 is delivery, 2 is pickup.
        /// </summary>
        public System.Collections.Generic.List<byte> DeliveryTypes { get; set; }
        public System.Collections.Generic.List<OrderMethodDTO> OrderMethods { get; set; }
        public System.Collections.Generic.List<PaymentMethodDTO> PaymentMethods { get; set; }
        public System.Collections.Generic.List<WorkingHourDTO> WorkingHours { get; set; }
        public bool IsOrderingEnabled { get; set; }
        public bool IsReservationEnabled { get; set; }
        public bool IsFeedbackEnabled { get; set; }
        public RestaurantStatus Status { get; set; }

        #endregion
    }

#if OLDER_DTO_COPY // RestaurantDistanceDTO is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Branch paired with its distance from the user, for sorting by nearest.
    /// </summary>
    public class RestaurantDistanceDTO
    {
        #region ctor

        public RestaurantDistanceDTO()
        {
            
        }

        #endregion

        #region Properties

        public RestaurantDTO Restaurant { get; set; }
        public double Distance { get; set; }

        #endregion
    }
#endif

    /// <summary>
    /// Status of one branch, looked up by ID.
    /// </summary>
    public class RestaurantStatusDTO
    {
        #region ctor

        public RestaurantStatusDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public RestaurantStatus Status { get; set; }

        #endregion
    }

    /// <summary>
    /// Status of several branches at once.
    /// </summary>
    public class RestaurantStatusListResponse : BaseResponse
    {
        #region Members

        private System.Collections.Generic.List<RestaurantStatusDTO> _restaurantStatuses;

        #endregion

        #region ctor

        public RestaurantStatusListResponse()
        {
        }

        public RestaurantStatusListResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public System.Collections.Generic.List<RestaurantStatusDTO> RestaurantStatuses
        {
            get
            {
                // Never returns null: a missing list becomes an empty one on first read.
                if (_restaurantStatuses == null)
                {
                    _restaurantStatuses = new System.Collections.Generic.List<RestaurantStatusDTO>();
                }
                return _restaurantStatuses;
            }
            set { _restaurantStatuses = value; }
        }

        #endregion
    }

    /// <summary>
    /// Single branch status reply.
    /// </summary>
    public class RestaurantStatusResponse : BaseResponse
    {
        #region ctor

        public RestaurantStatusResponse()
        {
            
        }

        public RestaurantStatusResponse(ushort errorCode, string message = null)
            : base(errorCode, message)
        {
        }

        #endregion

        #region Properties

        public RestaurantStatusDTO RestaurantStatus { get; set; }

        #endregion
    }

#if OLDER_DTO_COPY // WorkingHourDTO is built from Magnet.Mobile.DTO/src
    /// <summary>
    /// Opening hours for one weekday. The hours are longs whose unit is set by the server, so a
    /// close time below the open time may mean past midnight.
    /// </summary>
    public class WorkingHourDTO
    {
        #region ctor

        public WorkingHourDTO()
        {
            
        }

        #endregion

        #region Properties

        public byte DayOfWeek { get; set; }
        public long OpenHour { get; set; }
        public long CloseHour { get; set; }

        #endregion
    }
#endif
}
