using UnityEngine;
using Xunit;
using Index = GlobalObjectPool.objectsIndex;

public class EffectTests : GameTest
{
    // The pool with a prefab per index, as the scene sets it; prefab(index) adds the index's component.
    static GlobalObjectPool Pool(System.Func<Index, GameObject> prefab)
    {
        GlobalObjectPool pool = Singleton<GlobalObjectPool>.Instance;
        pool.objectPrefabs = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            pool.objectPrefabs[i] = prefab((Index)i);
        }
        return pool;
    }

    static GameObject FlyPrefab(Index index)
    {
        GameObject prefab = EngineHost.NewPrefab(index.ToString());
        FlyToTargetBehaviour fly = prefab.AddComponent<FlyToTargetBehaviour>();
        Set(fly, "trailChil", prefab.AddComponent<TrailRenderer>());
        Set(fly, "RandomSprite", new Sprite[0]);
        return prefab;
    }

    [Theory] // flies the curve to its target, then goes back to the pool of its type, once.
    [InlineData(TypeEffect.Fish, Index.fish)]
    [InlineData(TypeEffect.Diamonds, Index.diamondFly)]
    [InlineData(TypeEffect.Coin, Index.coinFly)]
    public void FlyToTargetFliesTheCurveBackToThePoolOfItsType(TypeEffect type, Index index)
    {
        GlobalObjectPool pool = Pool(FlyPrefab);
        GameObject obj = pool.getFromPool(index);
        FlyToTargetBehaviour fly = obj.GetComponent<FlyToTargetBehaviour>();
        fly.typeEffect = type;
        Vector3 start = new Vector3(-3, -4, 0), target = new Vector3(3, 4, 0);
        obj.transform.position = start;
        fly.SetFlyTo(target);
        CurvePath curve = new CurvePath();
        curve.setPoint2(start, target);

        EngineHost.Run(5);
        Assert.True(Vector3.Distance(curve.CalculateBezierPoint(5 * 1.5f / 30f), obj.transform.position) < 0.01f);
        EngineHost.Run(20);
        Assert.False(obj.activeSelf);
        Assert.True(Vector3.Distance(target, obj.transform.position) < 0.5f);

        RunSeconds(3.5f); // the 3 s timeout was stopped: no second return
        Assert.NotSame(obj, pool.getFromPool(index == Index.fish ? Index.xp : Index.fish));
        Assert.Same(obj, pool.getFromPool(index));
        Assert.NotSame(obj, pool.getFromPool(index));
    }

    [Fact] // back to the pool after its time; a timer from an earlier use never fires.
    public void ReturnToThePoolReturnsAfterItsTimeOnly()
    {
        GlobalObjectPool pool = Pool(i =>
        {
            GameObject prefab = EngineHost.NewPrefab(i.ToString());
            prefab.AddComponent<ReturnToThePool>().TimeReturn = 2f;
            return prefab;
        });
        GameObject star = pool.getFromPool(Index.starFire);
        RunSeconds(1f);
        pool.returnToPool(star, Index.starFire); // returned early by the game
        Assert.Same(star, pool.getFromPool(Index.starFire));
        RunSeconds(1.5f); // the first timer would have fired here
        Assert.True(star.activeSelf);
        RunSeconds(0.6f);
        Assert.False(star.activeSelf);
        Assert.Same(star, pool.getFromPool(Index.starFire));
        Assert.NotSame(star, pool.getFromPool(Index.starFire));
    }

    [Theory] // moves by its strength in its direction and fades out, then back to the fade pool.
    [InlineData(FlyAndFade.Direction.Up, 0f, 12f)]
    [InlineData(FlyAndFade.Direction.Left, -10f, 2f)]
    public void FlyAndFadeMovesFadesAndGoesBackToTheFadePool(FlyAndFade.Direction direction, float x, float y)
    {
        GlobalObjectPool pool = Singleton<GlobalObjectPool>.Instance;
        GameObject prefab = EngineHost.NewPrefab("items");
        GameObject sprite = new GameObject("sprite");
        sprite.transform.SetParent(prefab.transform);
        Set(prefab.AddComponent<FlyAndFade>(), "render", sprite.AddComponent<SpriteRenderer>());
        pool.fadePrefabs = new[] { prefab };
        GameObject obj = pool.getFromPoolFade(GlobalObjectPool.objectFade.items);
        SpriteRenderer render = obj.GetComponentInChildren<SpriteRenderer>();

        obj.GetComponent<FlyAndFade>().Init(new Vector3(0, 2, 0), null, Vector3.one, Vector3.zero, 1f, direction);
        RunSeconds(0.5f);
        Assert.InRange(render.color.a, 0.05f, 0.95f);
        RunSeconds(0.6f);
        Assert.Equal(x, render.transform.localPosition.x, 3);
        Assert.Equal(y, render.transform.localPosition.y, 3);
        Assert.Equal(0f, render.color.a, 3);
        Assert.False(obj.activeSelf);
        Assert.Same(obj, pool.getFromPoolFade(GlobalObjectPool.objectFade.items));
    }
}
