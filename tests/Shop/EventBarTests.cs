/*
 * Tests the live-ops event progress bar. Live-ops targets and images are seeded first, and the bar
 * is then built from a hand-wired prefab, so its setup reads the seeded state. One test traces
 * gift placement, fill and a clamped collect. The other shows the bar hiding when nothing is
 * seeded.
 */
using System;
using LiveOps;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Shop;

public class EventBarTests : GameTest
{
    /// <summary>
    /// Each name is stored as a live-ops image under the event's prefix, and each sprite is named
    /// after its key, so an assertion on sprite.name tells which image landed on which gift.
    /// </summary>
    static readonly string[] Art = { "ImageDialogProcess", "ProcessBarMask", "ProcessBar", "GiftTarget", "FirstGift", "SecondGift", "ThirdGift" };

    // The event bar as its prefab is placed in a scene: Awake reads the event from live-ops.
    static EventProcessBehaviour Bar()
    {
        GameObject prefab = EngineHost.NewPrefab("EventProcess");
        EventProcessBehaviour bar = prefab.AddComponent<EventProcessBehaviour>();
        foreach (string image in new[] { "BoardImage", "ProcessMask", "ProcessValue", "CandyImage" })
        {
            Set(bar, image, Child(bar, image).AddComponent<Image>());
        }
        Set(bar, "ProcessValueText", Child(bar, "value").AddComponent<Text>());
        Set(bar, "CandyText", Child(bar, "candy").AddComponent<Text>());
        // There are four gift slots but only three targets, and the spare slot is expected to end
        // up inactive.
        Image[] gifts = new Image[4];
        for (int i = 0; i < gifts.Length; i++)
        {
            gifts[i] = Child(bar, "gift" + i).AddComponent<Image>();
        }
        Set(bar, "GiftProcess", gifts);
        // The component is fetched from the instantiated copy, so the assertions run on the live
        // bar rather than on the prefab.
        return UnityEngine.Object.Instantiate(prefab).GetComponent<EventProcessBehaviour>();
    }

    [Fact] // gift markers along the bar, the fill, then a collect that counts up, clamped to the target
    public void BarPlacesGiftsAndCollectsUpToTheTarget()
    {
        LiveOpsStore.Reset();
        // Worked case: with 150 of 200 collected, the fill is 150 / 200 = 0.75. Gift x positions
        // grow by 3.6 per point from -360, so 50 gives -180, 100 gives 0 and 200 gives 360.
        LiveOpsStore.SetValue(LiveOpsManager.MONETIZE_EVENT + ".Targets", "50,100,200");
        foreach (string art in Art)
        {
            LiveOpsStore.SetImage(LiveOpsManager.MONETIZE_EVENT + "." + art, new Sprite { name = art });
        }
        PlayerData.Current.numberEventGiftCollected = 150;

        EventProcessBehaviour bar = Bar();
        Image[] gifts = (Image[])Field(bar, "GiftProcess");
        Assert.Equal(new[] { -180f, 0f, 360f }, Array.ConvertAll(gifts[..3], g => g.transform.localPosition.x));
        Assert.Equal("SecondGift", gifts[1].sprite.name);
        Assert.False(gifts[3].gameObject.activeSelf);
        RunSeconds(0.5f);
        Assert.Equal(0.75f, ((Image)Field(bar, "ProcessValue")).fillAmount, 3);

        bool ended = false;
        // 150 + 80 would be 230, but the count and its text stop at the last target, 200, while
        // the candy text still shows the full +80.
        bar.Collect(80, () => ended = true);
        RunSeconds(3f);
        Assert.True(ended);
        Assert.Equal(200, PlayerData.Current.numberEventGiftCollected);
        Assert.Equal("200", ((Text)Field(bar, "ProcessValueText")).text);
        Assert.Equal("+80", ((Text)Field(bar, "CandyText")).text);
    }

    [Fact] // without the event's config the bar hides itself
    public void BarHidesWhenTheEventIsNotReady()
    {
        // Reset leaves neither targets nor images, which is the not-ready case.
        LiveOpsStore.Reset();
        Assert.False(Bar().gameObject.activeSelf);
    }
}
