/*
 * Shows the end-of-round level panel: an appear animation, up to three stars that pop in, fly to
 * the tip of the experience bar and add 5 points each, then a bar that fills frame by frame and
 * may level the player up one or more times before the panel hides. Init must be called first; it
 * builds the components and starts a chain of coroutines, each starting the next when its step
 * ends. The fill state (currentScore, scoreToReach, remainScore, TotalScore) is shared by Update,
 * addScore and the level-up steps, and end writes the final level and points to PlayerData and
 * calls the finish action.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class EndProgressBehaviour : SpineAnimationBehaviour {
	public Transform bar;
	Transform scale;
	Transform last;
	SpineAnimationBehaviour effect;
	SpineAnimationBehaviour[] starArr;
	public BitmapNumber txtlevel;
	public float speed;
	public Color RUN_COLOR;
	Vector3 StarScale = new Vector3 (0.5f, 0.5f, 0.5f);
	public float scaleW;
	public float lastW;

	float currentScaleRate;
	float currentX;
	int userLevel;
	float currentScore;
	float remainScore;
	float scoreToReach;
	float TotalScore;
	int numOfStar;

	float ParentScaleRate;
	Vector3 position;

	bool isStartAddScore;
	bool isEffectOn;

	Coroutine colorBackCoroutine;
	Color OriginalColor;
	
	SpriteRenderer scaleRenderer;
	SpriteRenderer lastRenderer;

	UnityAction mFinishAction;

	int tempStarArrIndex;
	int StarFinish;
	int starsoundindex;
	bool isLevelUp;

	/// <summary>
	/// Runs only while addScore has set isStartAddScore. When the bar reaches its target, the run
	/// colour fades back, the light effect plays its disappear animation and addScoreProcess can
	/// move on. The exact equality check works because Lerp clamps to the target.
	/// </summary>
	void Update()
	{
		if (isStartAddScore) {
			currentScore = Lerp (currentScore, scoreToReach, speed);
			updateScoreBar (currentScore, TotalScore);
			if (currentScore == scoreToReach) {
				isStartAddScore = false;
				clearColor(scaleRenderer, lastRenderer);
				disappearEffect (effect);
				isEffectOn = false;
			}
			
		}
	}

	/// <summary>
	/// userlevel is 1-based, since levelConfig is read at userlevel - 1 for the points that fill
	/// this level. One OnCollect event is posted per star passed in, even though appearAnimProcess
	/// later caps the stars shown at three.
	/// </summary>
	public void Init(int userlevel, int userexp,int numofstarachieve, UnityAction action)
	{
        Init();
		userLevel = userlevel;
		currentScore = userexp;
		scoreToReach = currentScore;
		numOfStar = numofstarachieve;
		// end invokes this action without a null check, so Init needs a non-null action.
		mFinishAction = action;
		TotalScore = GameModel.Instance.levelConfig [userlevel -1];
		remainScore = 0;
		ParentScaleRate = 1;
		// Multiplies the x scales of this transform and every ancestor; scales of 2 and 0.5 give
		// 1.
		ParentScaleRate = getParentScale(transform, ParentScaleRate);
		// Must run before the coroutine, because the star steps read starArr and last.
		createEndComponent ();
		StartCoroutine (appearAnimProcess ());
        EventDispatcher.Instance.PostEvent(EventID.OnEarnStars, numofstarachieve);
        for (int i = 0; i < numofstarachieve; i++)
        {
            EventDispatcher.Instance.PostEvent(EventID.OnCollect, "10.0");
        }
    }

    private void InitCatAnim(SpineAnimationBehaviour anim)
	{
		anim.resetAnimation (true);
		anim.setAnim(GameModel.Instance.catAnimName[Random.Range(0,GameModel.Instance.catAnimName.Length)],true);
		anim.setSkin (GameModel.Instance.catSkinName [Random.Range (0, GameModel.Instance.catSkinName.Length)], false);
	}
	
	void createEndComponent()
	{
		// Child 1 must hold the three star animations as its first three children. On the bar,
		// child 0 is the stretching fill and child 1 is the tip marker, which holds the light
		// effect as its own child. These lookups must come before updateScoreBar, which moves
		// scale and last.
		Transform form = transform.GetChild (1);
		form.localScale *= GameModel.Instance.GlobalScale;
		starArr = new SpineAnimationBehaviour[3]{form.GetChild (0).GetComponent<SpineAnimationBehaviour> (),
			form.GetChild (1).GetComponent<SpineAnimationBehaviour> (),
			form.GetChild (2).GetComponent<SpineAnimationBehaviour> ()};
		disableAllStar (starArr);
		scale = bar.GetChild (0);
		last = bar.GetChild (1);
		scaleRenderer = scale.GetChild (0).GetComponent<SpriteRenderer> ();
		lastRenderer = last.GetComponent<SpriteRenderer> ();
		effect = last.GetChild (0).GetComponent<SpineAnimationBehaviour> ();
		effect.Init ();
		effect.setAnim ("None");
		txtlevel.transform.localPosition = Vector3.zero;
		txtlevel.InitDefault ();
		updateLevelText (userLevel);
		isStartAddScore = false;
		isEffectOn = false;
		// Captured before any run colour is applied, so updateClearColor has the resting colour to
		// fade back to.
		OriginalColor = lastRenderer.color;
		updateScoreBar (currentScore, TotalScore);
	}

	IEnumerator appearAnimProcess()
	{
		while (!IsEndOfAnimation()) {
			yield return null;
		}
		resetAnimation (true);
		setAnim ("Level_Normal_Idle", true);
		// There are only three star slots, so larger counts are capped here.
		if (numOfStar > starArr.Length) {
			numOfStar = starArr.Length;
		}
		StartCoroutine (updateEnableStar (starArr, numOfStar));
	}
	IEnumerator updateEnableStar(SpineAnimationBehaviour[] stararr, int numofstar)
	{
		// tempStarArrIndex is a field shared by the star loops; they run one after another, so
		// their counts do not mix. Stars appear half a second apart.
		for (tempStarArrIndex = 0; tempStarArrIndex < numofstar; tempStarArrIndex ++) {
			stararr [tempStarArrIndex].gameObject.SetActive (true);
            stararr[tempStarArrIndex].Init();
			Singleton<SoundController>.Instance.playSound(36);
			yield return new WaitForSeconds(0.5f);
		}
		StartCoroutine (updateAnimStar (stararr, numofstar));
	}

	IEnumerator updateAnimStar(SpineAnimationBehaviour[] stararr, int numofstar)
	{
		// Waits for every star's current animation to finish, in order, before any star flies.
		for (tempStarArrIndex = 0; tempStarArrIndex < numofstar; tempStarArrIndex ++) {
			while(!stararr[tempStarArrIndex].IsEndOfAnimation()){
				yield return null;
			}
		}
		StartCoroutine (updateFlyStar (stararr, numofstar));
	}
	IEnumerator updateFlyStar(SpineAnimationBehaviour[] stararr, int numofstar)
	{
		for (tempStarArrIndex = 0; tempStarArrIndex < numofstar; tempStarArrIndex ++) {
			stararr[tempStarArrIndex].setAnim("Star_fly",true);
			Singleton<SoundController>.Instance.playSound(32);
			// The star heads for last.position as it is when this call is made; launches are half
			// a second apart and the flights overlap.
			StartCoroutine (updateSingleStar (stararr [tempStarArrIndex], last.position, numofstar));
			yield return new WaitForSeconds(0.5f);
		}
		// With no star to land, the level check starts here.
		if (numofstar == 0) {
			StartCoroutine (addScoreProcess ());
		}
	}

	IEnumerator updateSingleStar(SpineAnimationBehaviour star, Vector3 des, int numofstar)
	{
		// MoveTowards lands exactly on the destination, so the exact comparison ends the loop. The
		// star moves at 10 world units per second and shrinks toward StarScale on the way.
		while (star.transform.position != des) {
			star.transform.position = Vector3.MoveTowards(star.transform.position, des, 10*Time.smoothDeltaTime);
			star.transform.localScale = Vector3.Lerp(star.transform.localScale,StarScale, 10*Time.smoothDeltaTime);
			yield return null;
		}
		// starsoundindex starts at 0 and rises with each landed star, so the first, second and
		// third landings play sounds 0, 1 and 2.
		Singleton<SoundController>.Instance.playSound(starsoundindex);
		starsoundindex ++;
		star.gameObject.SetActive (false);
		addScore (5);
		StarFinish++;
		// Level-up checking starts only after the last star has landed; with no star, updateFlyStar
		// starts it.
		if (StarFinish >= numofstar) {
			StartCoroutine (addScoreProcess ());
		}
	}
	
	IEnumerator addScoreProcess()
	{
		while (isStartAddScore) {
			yield return null;
		}
		checkLevelUp ();
	}

	void checkLevelUp()
	{
		// A level-up needs the bar exactly full and the level below GameConsts.MAX_LEVEL; at the
		// cap, a full bar falls through to the disappear branches. isLevelUp picks which disappear
		// animation plays once no further level-up happens.
		if (currentScore == TotalScore && userLevel < GameConsts.MAX_LEVEL) {
			Singleton<SoundController>.Instance.playSound(GameConsts.DEFAULT_SOUND_LEVEL_UP_PAPER_GUN);
			isLevelUp = true;
			userLevel += 1;
			currentScore = 0;
			// The bar restarts empty against the next level's total; leftover points wait in
			// remainScore until the level-up idle starts.
			scoreToReach = 0;
			TotalScore = GameModel.Instance.levelConfig [userLevel -1];
			updateScoreBar (currentScore, TotalScore);
			updateLevelText (userLevel);
			resetAnimation (true);
			setAnim ("Level_LevelUp_Appear");
			bar.position = Vector3.zero;
			StartCoroutine (updateLevelUpAnim ());
			PlayerData.Current.levelReachInWeek = userLevel;
		} else if (!isLevelUp) {
			resetAnimation(true);
			setAnim("Level_Normal_Disppear");
			StartCoroutine(updateDisappearNormalAnim());
		} else {
			resetAnimation(true);
			setAnim("Level_LevelUp_Disappear");
			StartCoroutine(updateDisappearLevelUpAnim());
		}
	}
	
	IEnumerator updateDisappearNormalAnim()
	{
		while (!IsEndOfAnimation()) {
			yield return null;
		}
		yield return new WaitForSeconds(0);
		end ();
	}
	
	IEnumerator updateLevelUpAnim()
	{
		while (!IsEndOfAnimation()) {
			yield return null;
		}
		clearEventAction ();
		resetAnimation (true);
		setAnim ("Level_LevelUp_Idle", true);
		StartCoroutine (updateIdleLevelUpAnim ());
	}

	IEnumerator updateIdleLevelUpAnim()
	{
		yield return new WaitForSeconds(0);
		// Overflow is fed back into the bar and the check loops, so several level-ups can chain.
		// Example: total 10, start 8, three stars: the target caps at 10 and remainScore becomes
		// 13. With a next total of 10, addScore(13) fills the bar again and holds 3 for the level
		// after. remainScore is cleared first because addScore adds any new overflow to it.
		if (remainScore > 0) {
			int r = (int)remainScore;
			remainScore = 0;
			addScore(r);
			StartCoroutine(addScoreProcess());
		} else {
			resetAnimation(true);
			setAnim("Level_LevelUp_Disappear");
			StartCoroutine(updateDisappearLevelUpAnim());
		}
	}

	IEnumerator updateDisappearLevelUpAnim()
	{
		yield return new WaitForSeconds(1.5f);
		end();
	}

	void end()
	{
		gameObject.SetActive (false);
		// The player keeps the level and points that the bar reached.
		PlayerData.Current.level = userLevel;
		PlayerData.Current.exp = (int)currentScore;
		PlayerData.Save();
		mFinishAction ();
	}

	void addScore(int score)
	{
		// Points past the current total are held in remainScore: a target of 8 with total 10, plus
		// 5, gives a target of 10 and 3 held.
		scoreToReach += score;
		if (scoreToReach > TotalScore) {
			remainScore += scoreToReach - TotalScore;
			scoreToReach = TotalScore;
		}
		// The run colour and light effect start only once per fill run; Update turns them off when
		// the target is reached.
		if (!isEffectOn) {
			activeColor(ref scaleRenderer, ref lastRenderer);
			turnOnEffect (effect);
			isEffectOn = true;
		}
		isStartAddScore = true;
	}

	void updateScoreBar(float current, float total)
	{
		// The fill is scaled along x by the filled fraction, and the tip is placed at its end plus
		// half its own width: fraction 0.5, scaleW 4 and lastW 1 put the tip at x 2.5.
		currentScaleRate = current / total;
		position = scale.localScale;
		position.x = currentScaleRate;
		scale.localScale = position;
		currentX = currentScaleRate * scaleW + lastW / 2;
		position = last.localPosition;
		position.x = currentX;
		last.localPosition = position;
	}

	void updateLevelText(int level)
	{
		txtlevel.setValue (level);
	}

	float getParentScale(Transform tran, float scale)
	{
		scale *= tran.localScale.x;
		if (tran.parent != null) {
			return getParentScale(tran.parent, scale);
		}
		return scale;
	}

	float Lerp(float from, float to, float spd)
	{
		// Steps by a fixed amount per call instead of interpolating, so the bar fills speed points
		// per frame. It clamps at the target so the caller can test for equality.
		from += spd;
		if(from > to)
		{
			from = to;
		}
		
		return from;
	}

	void turnOnEffect(SpineAnimationBehaviour eff)
	{
		eff.resetAnimation (true);
		eff.setAnim ("Light_Scorebar_Run", true);
	}

	void disappearEffect(SpineAnimationBehaviour eff)
	{
		eff.resetAnimation (true);
		eff.setAnim ("Light_Scorebar_Disapear");
	}

	void disableAllStar(SpineAnimationBehaviour[] arr)
	{
		for (int i = 0; i < arr.Length; i ++) {
			arr[i].gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Activates the first numofstar stars at once, without the staggered timing of
	/// updateEnableStar.
	/// </summary>
	void enableStar(SpineAnimationBehaviour[] arr, int numofstar)
	{
		for (tempStarArrIndex = 0; tempStarArrIndex < numofstar; tempStarArrIndex ++) {
			arr[tempStarArrIndex].gameObject.SetActive (true);
		}
	}
	void flyStar(SpineAnimationBehaviour[] arr, int numofstar)
	{
		for (tempStarArrIndex = 0; tempStarArrIndex < numofstar; tempStarArrIndex ++) {
			arr[tempStarArrIndex].setAnim ("Star_fly", true);
		}
	}

	void activeColor(ref SpriteRenderer scaleren, ref SpriteRenderer lastren)
	{
		scaleren.color = RUN_COLOR;
		lastren.color = RUN_COLOR;
		// Stops a fade-back still running, so it cannot pull the colours back while the bar fills
		// again.
		if (colorBackCoroutine != null) {
			StopCoroutine(colorBackCoroutine);
			colorBackCoroutine = null;
		}
	}
	void clearColor(SpriteRenderer scaleren, SpriteRenderer lastren)
	{
		colorBackCoroutine = StartCoroutine (updateClearColor (scaleren, lastren));
	}
	IEnumerator updateClearColor(SpriteRenderer scaleren, SpriteRenderer lastren)
	{
		// Each frame moves the colours a frame-time fraction of the way toward OriginalColor,
		// until both match.
		while (scaleren.color != OriginalColor || lastren.color != OriginalColor) {
			scaleren.color = Color.Lerp(scaleren.color, OriginalColor, Time.smoothDeltaTime);
			lastren.color = Color.Lerp(scaleren.color, OriginalColor, Time.smoothDeltaTime);
			yield return null;
		}
	}
	

}
