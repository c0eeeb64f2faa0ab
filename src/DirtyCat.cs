using UnityEngine;

/// <summary>
/// A dirty cat. Its animation event makes it beg to be cleaned: the cat turns to the Dirty state and
/// its shower bubble shows.
/// </summary>
public class DirtyCat : MonoBehaviour
{
    public MeowBehaviour meow;
    public GameObject bubble;

    public void BegForClean()
    {
        meow.meowState = MeowState.Dirty;
        bubble.SetActive(true);
    }
}
