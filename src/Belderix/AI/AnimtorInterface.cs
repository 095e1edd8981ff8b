namespace Belderix.AI
{
    /// <summary>
    /// The animation calls an Enemy makes on its animator script.
    /// </summary>
    public interface AnimtorInterface
    {
        void OnHit();
    }
}
