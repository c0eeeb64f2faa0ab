using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class SmallBehaviourTests : GameTest
{
    [Theory] // one clip each frame the particle count grows (the first frame needs more than 10), when sound is on.
    [InlineData(true, 3)]
    [InlineData(false, 0)]
    public void SoundParticlePlaysAClipWhenParticlesGrow(bool soundOn, int clips)
    {
        Singleton<GameSetting>.Instance.SoundEnable = soundOn;
        SoundParticle sound = Make<SoundParticle>();
        sound.particle = sound.gameObject.AddComponent<ParticleSystem>();
        sound.sound = sound.gameObject.AddComponent<AudioSource>();
        sound.soundPlay = new[] { new AudioClip() };
        foreach (int count in new[] { 5, 12, 12, 8, 9, 9, 20 })
        {
            sound.particle.particleCount = count;
            EngineHost.Run(1);
        }
        Assert.Equal(clips, sound.sound.playedClips.Count);
    }

    [Theory] // types, one letter every 0.1 s, a text of its list or a localized fun fact.
    [InlineData(0)]
    [InlineData(500)]
    public void TextRandomTypesAListTextOrAFunFact(int listTexts)
    {
        Random.InitState(7);
        TextRandom text = Make<TextRandom>();
        text.Text = Enumerable.Repeat("Meow!", listTexts).ToList();
        text.meshText = Make<Text>();
        text.ColorChange = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1) };
        List<string> candidates = Enumerable.Range(1, 14).Select(i => Singleton<GameText>.Instance.FixText(LanguageManager.Instance.GetTextValue("CATS_FUN_FACT_" + i))).ToList();
        candidates.Add("Meow!");

        EngineHost.Run(1);
        string typed = "";
        for (int frame = 0; frame < 1000 && text.meshText.text.Length >= typed.Length; frame++)
        {
            typed = text.meshText.text;
            EngineHost.Run(1);
        }
        Assert.Contains(typed.TrimEnd(), candidates);
        Assert.Equal(listTexts > 0, typed == "Meow!");
    }

    [Fact] // a press plays Button_Press and raises OnTouchEvent; a release plays Button_Release, then idle.
    public void ButtonPlaysPressAndReleaseAndRaisesItsEvents()
    {
        ButtonBehaviour button = Make<ButtonBehaviour>();
        button.skeletonAnimation = button.gameObject.AddComponent<SkeletonAnimation>();
        int touched = 0, released = 0;
        button.OnTouchEvent.AddListener(() => touched++);
        button.OnReleaseEvent.AddListener(() => released++);
        EngineHost.Run(1);

        Press(button, true); // a tap on the button: the pointer and the collider's messages
        Assert.Equal(("Button_Press", 1, 0), (Anim(button), touched, released));
        Press(button, false);
        Assert.Equal(("Button_Release", 1, 1), (Anim(button), touched, released));
        RunSeconds(1.2f);
        Assert.Equal("Button_Idle", Anim(button));

        Press(null, true); // a press elsewhere on screen reaches no handler
        Press(null, false);
        Assert.Equal(("Button_Idle", 1, 1), (Anim(button), touched, released));

        button.disableTouch(); // the collider's press is ignored
        Press(button, true);
        Assert.Equal(("Button_Idle", 1), (Anim(button), touched));
        button.enableTouch();
        button.SendMessage("OnMouseDown");
        Assert.Equal(("Button_Press", 2), (Anim(button), touched));
    }

    // The pointer goes down or up for the next frame; over a button the host also sends its OnMouse message.
    static void Press(ButtonBehaviour button, bool down)
    {
        EngineHost.SetPointer(Vector3.zero, down);
        button?.SendMessage(down ? "OnMouseDown" : "OnMouseUp");
        EngineHost.Run(1);
    }

    static string Anim(ButtonBehaviour button)
    {
        return button.skeletonAnimation.AnimationState.GetCurrent(0).Animation;
    }
}
