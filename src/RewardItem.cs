using System;

namespace DalsaRio
{
    /// <summary>
    /// An item that is rewarded to a user for completing a rewarded video advertisement.
    /// </summary>
    public class RewardItem
    {
        /// <summary>
        /// Reward kind and quantity are set once in the constructor; the setters are private.
        /// </summary>
        public string Type { get; private set; }
        public int Amount { get; private set; }

        public RewardItem(string type, int amount)
        {
            Type = type;
            Amount = amount;
        }
    }
}
