/// <summary>
/// The board of a baking round: it counts the gummy bears collected.
/// </summary>
public class BoardBakingBehaviour : BoardBehaviours
{
    public int numOfBearCollected;

    public void CollectBear()
    {
        numOfBearCollected++;
    }
}
