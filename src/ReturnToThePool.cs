/*
 * Returns its object to the pool under index TimeReturn seconds after each enable. Disabling it
 * first cancels the pending return.
 */
using System.Collections;

using UnityEngine;

public class ReturnToThePool : MonoBehaviour
{
    [SerializeField]
    GlobalObjectPool.objectsIndex index = GlobalObjectPool.objectsIndex.starFire;
    public float TimeReturn = 3.0f;

	void OnEnable()
    {
        StartCoroutine(DoReturn());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator DoReturn()
    {
        yield return new WaitForSeconds(TimeReturn);
        Singleton<GlobalObjectPool>.Instance.returnToPool(this.gameObject, index);
    }
}
