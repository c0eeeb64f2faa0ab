namespace Simulation
{
    /// <summary>
    /// The boxes the player can open (PlayerData.rewardAcquired holds their UnboxPackType as int)
    /// and what one box of each type holds, indexed by UnboxPackType.
    /// </summary>
    public class UnboxableDataBase
    {
        public enum UnboxPackType
        {
            CommonBox,
            RareBox,
            LegendaryBox
        }

        public static readonly int[] COINS = { 100, 300, 1000 };
        public static readonly int[] DIAMONDS = { 0, 5, 20 };
        public static readonly int[] FISH = { 30, 60, 90 };
    }
}
