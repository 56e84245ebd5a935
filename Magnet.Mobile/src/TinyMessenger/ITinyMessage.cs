namespace TinyMessenger
{
#region TinyMessageSubscriptionToken and Messages Base

    /// <summary>Base interface for all messages.</summary>
    public interface ITinyMessage
    {
        /// <summary>Sender of the message, or null if not supported by the message implementation.</summary>
        object Sender { get; }
    }

#endregion
}
