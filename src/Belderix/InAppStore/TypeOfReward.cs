/*
 * The reward kinds that store items and store reward groups are matched by.
 */
namespace Belderix.InAppStore
{
    public enum TypeOfReward
    {
        Cash,
        Coin
    }
}
