/// <summary>
/// Makes the local player's ball.
/// </summary>
class PlayerManager : AEntityManager<Player>
{
    private static PlayerManager instance;

    public static PlayerManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }
}
