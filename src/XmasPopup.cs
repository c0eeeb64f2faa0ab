/*
 * Shows a timed Christmas mission board. Init fills a progress bar and either closes the board
 * after a delay or, once every mission is done, grants two legendary boxes and plays a reward
 * sequence. UpdateTime writes the countdown to a fixed Month, Day and Hour end. When that end
 * passes, it marks the event done and clears special missions. PlayerData.IsCompletedXmasMission,
 * set on completion or on expiry, stops any further Init and countdown work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Simulation;
using UnityEngine;
using UnityEngine.UI;

public class XmasPopup : MonoBehaviour
{
    [Header("Time End")]
    [SerializeField] private int Month;
    [SerializeField] private int Day;
    [SerializeField] private int Hour;

    [Header("UI")]
    [SerializeField] private Transform CanvasPanel;
    [SerializeField] private RectTransform boardTransform;
    [SerializeField] private Image barProcess;
    [SerializeField] private Transform[] rewardContent;
    [SerializeField] private Text barTextProcess;
    [SerializeField] private Text boardTitle;
    [SerializeField] private Text rewardTitle;
    [SerializeField] private Text timeLeftTile;

    // The timed OutBoard that Init or Close started, so that a later one can stop it.
    private Coroutine outBoardRoutine;

    public void OnEnable()
    {
        // Each enable pops the board in from zero scale over 0.4 seconds.
        boardTransform.localScale = Vector3.zero;
        boardTransform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
    }

    public void Close()
    {
        if (outBoardRoutine != null)
            StopCoroutine(outBoardRoutine);
        outBoardRoutine = StartCoroutine(OutBoard(0));
    }

    /// <summary>
    /// Returns at once after completion or expiry, since both set the same flag. Example: 3 of 5
    /// fills the bar to 0.6 and reads 3/5, and the board closes after timeOut seconds. 5 of 5 makes
    /// the difference exactly 0 and takes the reward path instead.
    /// </summary>
    public void Init(float currentFinishMission, float NumberOfMission, float timeOut = 5)
    {
        if (PlayerData.Current.IsCompletedXmasMission)
            return;

        rewardTitle.text = Singleton<GameText>.Instance.TEXT_XMAS_MISSION_REWARDS;
        CanvasPanel.gameObject.SetActive(true);
        boardTitle.text = string.Format(Singleton<GameText>.Instance.TEXT_XMAS_MISSION_ULTIMATE,
            NumberOfMission);
        barProcess.DOFillAmount(currentFinishMission / NumberOfMission, 0.5f);
        barTextProcess.text =
            string.Format(
                "{0}/{1}",
                (int) currentFinishMission,
                (int) NumberOfMission);
        if (currentFinishMission - NumberOfMission == 0)
        {
            CompletedPopUp();
            StartCoroutine(GetGift());
        }
        else
        {
            if (outBoardRoutine != null)
                StopCoroutine(outBoardRoutine);
            outBoardRoutine = StartCoroutine(OutBoard(timeOut));
        }
    }

    /// <summary>
    /// Waits a frame, adds two legendary box entries to the acquired rewards, and reveals each
    /// reward slot one second apart. It then starts the untimed OutBoard, which shrinks the board
    /// and starts unboxing at once. It polls every 0.5 seconds until any unbox reward finishes,
    /// then launches a pooled firework at this object's position that spawns stars once scaled up.
    /// </summary>
    IEnumerator GetGift()
    {
        yield return null;
        if (PlayerData.Current.rewardAcquired == null)
            PlayerData.Current.rewardAcquired = new List<int>();
        PlayerData.Current.rewardAcquired.Add((int) UnboxableDataBase.UnboxPackType.LegendaryBox);
        PlayerData.Current.rewardAcquired.Add((int) UnboxableDataBase.UnboxPackType.LegendaryBox);
        for (int i = 0; i < rewardContent.Length; i++)
        {
            rewardContent[i].gameObject.SetActive(true);
            rewardContent[i].transform.localScale = Vector3.zero;
            rewardContent[i].transform.DOScale(Vector3.one * 1.3f, 0.4f);
            yield return new WaitForSeconds(1f);
        }

        // A pending timed close is stopped so it cannot start the unbox a second time.
        if (outBoardRoutine != null)
            StopCoroutine(outBoardRoutine);
        StartCoroutine(OutBoard());
        yield return new WaitForSeconds(0.5f);
        while (UnboxReward.Instance != null && !UnboxReward.Instance.IsCompleteUnboxReward())
        {
            yield return new WaitForSeconds(0.5f);
        }
        
        yield return new WaitForSeconds(0.5f);
        var particle = GlobalObjectPool.Instance.getFromPool(GlobalObjectPool.objectsIndex.fireworkShooter, false);
        particle.transform.localScale = Vector3.zero;
        particle.transform.position = transform.position;
        particle.gameObject.SetActive(true);
        particle.transform.DOScale(Vector3.one * 0.8f, 0.3f).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                MonoSingleton<SimulationInstanceBehaviour>.Instance.ShowParticleStar(particle.transform.position);
            });
    }

    /// <summary>
    /// Closes after timeOut seconds, hides the panel once the shrink ends, and starts the unbox
    /// reward with a 0.2 argument; Close passes 0 for an immediate close.
    /// </summary>
    IEnumerator OutBoard(float timeOut)
    {
        yield return new WaitForSeconds(timeOut);
        boardTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
            {
                CanvasPanel.gameObject.SetActive(false);
            });
        MonoSingleton<SimulationInstanceBehaviour>.Instance.DoUnboxReward(0.2f);
    }

    /// <summary>
    /// Unlike the timed overload, this leaves CanvasPanel active.
    /// </summary>
    IEnumerator OutBoard()
    {
        boardTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
        MonoSingleton<SimulationInstanceBehaviour>.Instance.DoUnboxReward(0.2f);
        yield return null;
    }

    public void UpdateTime()
    {
        if (PlayerData.Current.IsCompletedXmasMission)
        {
            timeLeftTile.text = "Expired!";
            return;
        }

        // Compares month, then day, then hour, then minute, falling through only while the larger
        // units are equal; the year is not compared.
        float currentMonth = Month - DateTime.Now.Month;
        if (currentMonth > 0)
        {
            // One hour before Hour on the end day; an end Hour of 0 falls in the day before.
            var endDateTime = new DateTime(
                DateTime.Now.Year,
                Month,
                Day,
                0,
                1,
                1).AddHours(Hour - 1);
            // Counts whole days only, so an end 34 days and 23 hours away shows 34.
            var dayLeft = (endDateTime - DateTime.Now).Days;
            timeLeftTile.text = string.Format(
                Singleton<GameText>.Instance.TEXT_XMAS_MISSION_DAYS_LEFT,
                dayLeft);
            return;
        }

        if (currentMonth < 0)
        {
            timeLeftTile.text = "Expired!";
            CompletedPopUp();
            OnExpried();
            return;
        }

        // Reached only within the end month; e.g. Day 25 shows 2 days on the 23rd and the singular
        // text on the 24th.
        float currentDay = Day - DateTime.Now.Day;
        if (currentDay > 0)
        {
            timeLeftTile.text = currentDay == 1
                ? Singleton<GameText>.Instance.TEXT_XMAS_MISSION_DAY_LEFT
                : string.Format(Singleton<GameText>.Instance.TEXT_XMAS_MISSION_DAYS_LEFT, currentDay);
            return;
        }

        if (currentDay < 0)
        {
            timeLeftTile.text = "Expired!";
            CompletedPopUp();
            OnExpried();
            return;
        }

        // On the end day the countdown runs through the whole Hour itself: with Hour 12, 11:xx
        // shows the singular hour text and 12:xx falls through to minutes.
        float currentHour = Hour - DateTime.Now.Hour;
        if (currentHour > 0)
        {
            timeLeftTile.text = currentHour == 1
                ? Singleton<GameText>.Instance.TEXT_XMAS_MISSION_HOUR_LEFT
                : string.Format(Singleton<GameText>.Instance.TEXT_XMAS_MISSION_HOURS_LEFT,
                    currentHour);
            return;
        }

        if (currentHour < 0)
        {
            timeLeftTile.text = "Expired!";
            CompletedPopUp();
            OnExpried();
            return;
        }

        // Minutes left until the end of Hour, e.g. 59 - 40 = 19 at 12:40.
        float currentMin = (59 - DateTime.Now.Minute);
        timeLeftTile.text = currentMin == 1
            ? Singleton<GameText>.Instance.TEXT_XMAS_MISSION_MINUTE_LEFT
            : string.Format(Singleton<GameText>.Instance.TEXT_XMAS_MISSION_MINUTES_LEFT, currentMin);

        // In the final minute the text switches to seconds, and at 59 - 58 = 1 second left the
        // event ends, so expiry fires at second 58 or 59.
        if (currentMin < 1)
        {
            float currentSec = (59 - DateTime.Now.Second);
            timeLeftTile.text = string.Format(Singleton<GameText>.Instance.TEXT_XMAS_MISSION_SECOND_LEFT,
                currentSec);
            if (currentSec < 2)
            {
                CompletedPopUp();
                OnExpried();
            }
        }
    }

    private void OnExpried()
    {
        // Clears special missions both in memory and in saved player data and flags them expired.
        // It then leaves the mission HUD and resets special missions through MisionControl.
        MissionValue.currentSpecialMissionActive.Clear();
        MissionValue.waitingForSpecialClaim.Clear();
        PlayerData.Current.CurrentSpecialMissionActive.Clear();
        PlayerData.Current.WaitingForSpecialClaimMission.Clear();
        PlayerData.Current.IsSpecialMissionExpired = true;
        MissionHud.Instance.OnTouchBackKey();
        MisionControl.control.OnResetSpecialMission();
    }
    
    private void CompletedPopUp()
    {
        // Saving at once makes the flag persist. Because expiry also sets it, later UpdateTime
        // calls stop at the first check and OnExpried does not run again.
        PlayerData.Current.IsCompletedXmasMission = true;
        PlayerData.Save();
    }
}
