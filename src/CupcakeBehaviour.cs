/// <summary>
/// A cupcake, collected in baking rounds; it stays blocked when its ice goes.
/// </summary>
public class CupcakeBehaviour : BoardObject, IHitable
{
    public void hit()
    {
        clearFromBoard();
    }
}
