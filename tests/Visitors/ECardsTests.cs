/*
 * Tests the e-cards screen. ECards wires an eCardsManager with two card pictures and a hidden
 * share board, and two frames let the grid fill from the inactive card template. The tests then
 * drive cards through SendMessage with the mouse messages the engine sends. They cover sharing a
 * card, telling a drag from a tap, and what Escape does with the board open or closed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Visitors;

public class ECardsTests : VisitorScene
{
    static Sprite Picture(string name)
    {
        // An 8 by 8 texture is enough to make a sprite, and only its name matters to the
        // assertions.
        Sprite sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    // The e-cards screen: two cards, the second one with a mission, and the share board (hidden).
    static eCardsManager ECards()
    {
        Make<AppManager>();
        eCardsManager cards = Make<eCardsManager>();
        cards.Blur = Part<Image>(cards);
        cards.Blur.enabled = false;
        cards.UIGridLayout = Part<GridLayoutGroup>(cards);
        cards.UISelect = Part<Image>(cards);
        // Card 0 is named 4 and card 1 is named 7. DefaultText and color pair with them by index.
        cards.eCardsImage = new[] { Picture("4"), Picture("7") };
        cards.color = new[] { Color.white, Color.white };
        cards.DefaultText = new[] { "Hello", "Meow" };
        cards.UIInputField = Part<InputField>(cards);
        cards.UIInputField.placeholder = Part<Text>(cards);
        cards.UIInputField.textComponent = Part<Text>(cards);
        cards.UIShowText = Part<Text>(cards);
        cards.txtTitle = Part<Text>(cards);
        // The card template is created inactive, and after two frames the grid is expected to hold
        // one copy per picture.
        GameObject card = Part(cards, "card", false);
        cards.Card = card.AddComponent<eCardsTem>();
        cards.Card.UIImage = Part<Image>(card.transform);
        card.AddComponent<Animator>();

        GameObject board = Part(cards, "board", false);
        eCardsShare share = board.AddComponent<eCardsShare>();
        share.UIImage = Part<Image>(share);
        share.UIBackground = Part<Image>(share);
        share.UIIconButton = Part<Image>(share);
        share.Origin = Part(share, "origin").transform;
        share.Right = Part(share, "right").transform;
        // Right and Top are placed 300 along x and 200 along y respectively.
        share.Right.position = new Vector3(300, 0, 0);
        share.Top = Part(share, "top").transform;
        share.Top.position = new Vector3(0, 200, 0);
        share.TextInput = Part<InputField>(share);
        share.iconButton = new[] { Picture("mission"), Picture("share") };
        cards.cardShare = share;
        return cards;
    }

    static eCardsTem CardAt(eCardsManager cards, int i)
    {
        // Grid children follow card order, so index 1 is the card named 7.
        return cards.UIGridLayout.transform.GetChild(i).GetComponent<eCardsTem>();
    }

    [Theory] // a tapped card opens on the share board; its share saves the captured card as share<n>.png and hands it to the share sheet, with the caption or the card's default text.
    [InlineData("Happy day", 3, "Happy day")]
    [InlineData("", 0, "Meow")]
    public void SharingACard(string caption, int numofshare, string shown)
    {
        // Worked cases: caption "Happy day" with numofshare 3 expects share3.png with the caption
        // shown. An empty caption with numofshare 0 expects share0.png with card 1's default text,
        // Meow.
        PlayerData.Current.numofshare = numofshare;
        eCardsManager cards = ECards();
        EngineHost.Run(2);
        Assert.Equal(2, cards.UIGridLayout.transform.childCount);
        Assert.Equal(Singleton<GameText>.Instance.TEXT_E_CARDS, cards.txtTitle.text);

        CardAt(cards, 1).SendMessage("OnMouseUpAsButton");
        Assert.True(cards.cardShare.gameObject.activeSelf && cards.Blur.enabled);
        Assert.Equal("7", cards.cardShare.UIImage.sprite.name);
        cards.cardShare.TextInput.text = caption;
        cards.cardShare.DOShare();
        Assert.Equal(shown, cards.UIShowText.text);
        // The saved file is checked only after 0.2 seconds of frames have run.
        RunSeconds(0.2f);

        string path = GameUtils.SavePath + "/share" + numofshare + ".png";
        Assert.True(File.Exists(path));
        // Assert.Single works because the VisitorScene constructor clears the share list before
        // each test.
        Assert.Equal(path, Assert.Single(ShareApp.Shared).imagePath);

        cards.cardShare.DoClose();
        RunSeconds(0.5f);
        Assert.False(cards.cardShare.gameObject.activeSelf || cards.Blur.enabled);
    }

    [Fact] // A press held over 0.2 s is a drag and selects nothing; a quick one after it is a tap.
    public void ADragIsNoTap()
    {
        eCardsManager cards = ECards();
        EngineHost.Run(2);
        // Eight drag messages, one frame apart, make the long press that the test's comment
        // describes.
        for (int i = 0; i < 8; i++)
        {
            CardAt(cards, 0).SendMessage("OnMouseDrag");
            EngineHost.Run(1);
        }
        // The release that ends the drag opens nothing, and the next quick release counts as a
        // tap.
        CardAt(cards, 0).SendMessage("OnMouseUpAsButton");
        Assert.False(cards.cardShare.gameObject.activeSelf);
        CardAt(cards, 0).SendMessage("OnMouseUpAsButton");
        Assert.True(cards.cardShare.gameObject.activeSelf);
    }

    [Theory] // Escape closes an open board; with the board closed it leaves for the garden of the player's type.
    [InlineData(true, 0, "")]
    [InlineData(false, 0, "State_Simulation")]
    [InlineData(false, 1, "State_Simulation_Sky")]
    [InlineData(false, 2, "State_Simulation_WonderLand")]
    public void EscapeClosesTheBoardOrLeaves(bool boardOpen, int gardenType, string scene)
    {
        // Every scene the game may load is registered here, so leaving for a garden can succeed.
        LoadingScreen();
        // GardenTypeId picks the scene: 0 gives State_Simulation, 1 gives State_Simulation_Sky and
        // 2 gives State_Simulation_WonderLand.
        PlayerData.Current.GardenTypeId = gardenType;
        eCardsManager cards = ECards();
        EngineHost.Run(2);
        if (boardOpen)
        {
            CardAt(cards, 0).SendMessage("OnMouseUpAsButton");
        }
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Run(1);
        EngineHost.SetKey(KeyCode.Escape, false);
        RunSeconds(2f);
        // With the board open, Escape only closes it and no scene loads, so the active scene keeps
        // its empty name.
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (boardOpen)
        {
            Assert.False(cards.cardShare.gameObject.activeSelf);
        }
    }
}
