/*
 * Runs the shop dialog: OpenShop switches it on, picks one of three sliding tab panels and scrolls
 * the featured list to a section, and CloseShop switches it off, restores cameras and runs the
 * stored close callback. While active it shows the player's coin and diamond totals, either set at
 * once or counted toward the new value frame by frame. In the simulation scene it also ticks a
 * once-per-second countdown to midnight and re-initialises the daily shop slots when the calendar
 * day changes. Cameras, coroutine hosts and button wiring differ between the simulation scene and
 * the scene named State_Game; any other scene gets neither branch. Per-item purchase counts live
 * in a dictionary that is emptied on every enable and are passed to ShopConfig when a detail view
 * is set up.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Control shop behaviors
/// </summary>
public class ShopManager : Dialog
{
	/// <summary>
	/// ShopContents are the stacked sections of the featured list; only active ones count toward
	/// the height laid out by CaculateSizeContent.
	/// </summary>
	[Header("Configs")]
	public	RectTransform[]		ShopContents;
	/// <summary>
	/// Hidden by TurnOFFOffer, which then re-runs the layout so the remaining sections close the
	/// gap.
	/// </summary>
	public	RectTransform		OfferContent;
	/// <summary>
	/// MovingTo scrolls UIContents until the chosen LabelLockPosition marker sits at this
	/// transform's height.
	/// </summary>
	public	RectTransform		UILockPosition;
	public	RectTransform[]		LabelLockPosition;
		
	[Header("Cost")]
    public  Text                UILabelPowerUp;
	public	Text				UITextCoins;
	public	Text				UITextDiamonds;
	public	Button				UIBuyCoins;
	public	Button				UIBuyDiamonds;

	[Header("Settings")]
	public  Button              UITabFeature;
    public  Button              UITabToys;
    public  Button              UITabMerch;
	public	Button				UICloseShop;
	public	ScrollRect			UIFeatureScroll;

	[Header("Contents")]
	public  Image               UIFeatureContents;
	public  Image               UIToysContents;
	public  Image               UIMerchContents;

	public float DistanceYContents = 100f; 
	public RectTransform UIContents;
	public Image UIContentsBackground;

	[Header("Sprites")]
	[Tooltip("The sprite when player tab on tabs and this tabs will be Deactive")]
	public	Sprite	SpriteOnDeactive;
	[Tooltip("The sprite when player tab on tabs and this tabs will be active")]
	public	Sprite	SpriteOnActive;

	/// <summary>
	/// Declared in the left-to-right order the panels slide in: Featured, then Toys, then Merch.
	/// Swipes step through them in this order.
	/// </summary>
	private enum ShopTab
	{
		Featured,
		Toys,
		Merch
	};

	/// <summary>
	/// Day of the month of the last daily reset. It is read from PlayerPrefs on enable and compared
	/// with today's day in ResetTime.
	/// </summary>
	protected int	Day;

	/// <summary>
	/// timeCoutDown labels receive the countdown text from TimeDown; refreshIn labels get the
	/// localised caption in UpdateLanguage.
	/// </summary>
	[Header("Time Called")]

	[SerializeField] private Text[]	timeCoutDown;
	[SerializeField] private Text[] refreshIn;

	public static ShopManager Instance;
	/// <summary>
	/// Together these make 23*3600 + 59*60 + 60 = 86400 seconds, the end of the day, which TimeDown
	/// counts down to.
	/// </summary>
	protected int	HourTotal = 23;
	protected int	MinuteTotal = 59;
	protected int	SecondTotal = 60; 

	/// <summary>
	/// Handles to the running counter animations. They are kept so a new animation can stop the old
	/// one on the same host before starting.
	/// </summary>
	protected Coroutine LastCoinThread;
	protected Coroutine LastDiamondThread;

	/// <summary>
	/// Cached in Awake; CloseShop deactivates the dialog through it.
	/// </summary>
	protected Transform		transf;
    public bool IsShopOpening;

	public Image UIFadeSystems;

	[Header("Shop Details")]
	public ShopDetails ShopConfig;

	protected	System.Action OnCompleteCloseShop;
	protected	System.Action OnCompleteOpenShop;

	/// <summary>
	/// Maps item id to a purchase count. OnEnable clears it, so counts last only for one opening of
	/// the shop.
	/// </summary>
	protected	Dictionary<string, int> Purchased = new Dictionary<string, int>();

	/// <summary>
	/// Shows the UIFadeSystems overlay; the WarnNotEnough dialogs open it and each of their
	/// callbacks hides it again.
	/// </summary>
	public	void	OpenFade()
	{
		UIFadeSystems.gameObject.SetActive(true);
	}
	public void CloseFade()
	{
		UIFadeSystems.gameObject.SetActive(false);
	}

	public	void	OpenShop(OpenShopTo openShopTo = OpenShopTo.None, System.Action OnCompletedOpenShop = null, System.Action OnCompletedCloseShop = null)
	{
		// Both callbacks are one-shot. They are stored before the shop is switched on, as its
		// OnEnable runs the open callback; the close callback runs once in CloseShop and is then
		// cleared.
		SetAction(OnCompletedOpenShop, OnCompletedCloseShop);
		gameObject.SetActive(true);
		// Kills any scroll tween still running from an earlier open, so MovingTo starts from where
		// the list is now.
		UIContents.DOKill();
		// For the featured sections, the LabelLockPosition indices are Cats 0, SaleOff 1, Offer 2,
		// Gift 3, Diamond 4 and Coin 5; Toy switches tabs instead of scrolling.
		switch(openShopTo)
		{
			case OpenShopTo.None:
			{
				DoOpenFeatureContent();
			}break;

			case OpenShopTo.Cats:
			{
				DoOpenFeatureContent();
				MovingTo(0);
			}break;

			case OpenShopTo.SaleOff:
			{
				DoOpenFeatureContent();
				MovingTo(1);
			}break;

			case OpenShopTo.Coin:
			{
				DoOpenFeatureContent();
				MovingTo(5);
			}break;

			case OpenShopTo.Diamond:
			{
				DoOpenFeatureContent();
				MovingTo(4);

			}break;

			case OpenShopTo.Gift:
			{
				DoOpenFeatureContent();
				MovingTo(3);
			}break;

			case OpenShopTo.Offer:
			{
				DoOpenFeatureContent();
				MovingTo(2);
			}break;

			case OpenShopTo.Toy:
			{
				DoOpenToysContents();
			}break;

		   // The Match3 values scroll without switching tabs and read the same LabelLockPosition
		   // array through a different index mapping.
		   case OpenShopTo.Match3Coin:
			{
				MovingTo(2);
			}
			break;

		   case OpenShopTo.Match3Diamonds:
			{
				MovingTo(1);
			}
			break;

		   case OpenShopTo.Match3Angle:
			{
				MovingTo(0);
			}
			break;

		   case OpenShopTo.Match3CatGallob:
			{
				MovingTo(3);
			}
			break;

		   case OpenShopTo.Match3CatPaw:
			{
				MovingTo(4);
			}
			break;
		}

        // on Simulation Scene
        if (GameUtils.IsInSimulationScene())
		{
            // The shop renders through its own camera in the simulation scene; CloseShop swaps
            // these two back.
            MonoSingleton<SimulationInstanceBehaviour>.Instance.MainCamera.enabled = false;
            MonoSingleton<SimulationInstanceBehaviour>.Instance.ShopCamera.enabled = true;
		}
	}

	/// <summary>
	/// Same targets and indices as the switch in OpenShop, for a shop that is already open. The
	/// Coin, Diamond, Match3Coin and Match3Diamonds cases also hide the fade overlay.
	/// </summary>
	public	void	MovingToShop(OpenShopTo shopTo)
	{
		switch(shopTo)
		{
			case OpenShopTo.None:
			{
				DoOpenFeatureContent();
			}break;

			case OpenShopTo.Cats:
			{
				DoOpenFeatureContent();
				MovingTo(0);
			}break;

			case OpenShopTo.SaleOff:
			{
				DoOpenFeatureContent();
				MovingTo(1);
			}break;

			case OpenShopTo.Coin:
			{
				CloseFade();
				DoOpenFeatureContent();
				MovingTo(5);
			}break;

			case OpenShopTo.Diamond:
			{
				CloseFade();
				DoOpenFeatureContent();
				MovingTo(4);
			}break;

			case OpenShopTo.Gift:
			{
				DoOpenFeatureContent();
				MovingTo(3);
			}break;

			case OpenShopTo.Offer:
			{
				DoOpenFeatureContent();
				MovingTo(2);
			}break;

			case OpenShopTo.Toy:
			{
				DoOpenToysContents();
			}break;

			case OpenShopTo.Match3Coin:
			{
				CloseFade();
				MovingTo(2);
			}break;

			case OpenShopTo.Match3Diamonds:
			{
				CloseFade();
				MovingTo(1);
			}break;

			case OpenShopTo.Match3Angle:
			{
				MovingTo(0);
			}break;

			case OpenShopTo.Match3CatGallob:
			{
				MovingTo(3);
			}break;

			case OpenShopTo.Match3CatPaw:
			{
				MovingTo(4);
			}break;
		} 
		
	}

	/// <summary>
	/// Overwrites both callbacks, so passing null clears any callback stored before.
	/// </summary>
	public	void	SetAction(System.Action OnCompletedOpeningShop = null, System.Action OnCompletedClosedShop = null)
	{
		OnCompleteOpenShop = OnCompletedOpeningShop;
		OnCompleteCloseShop = OnCompletedClosedShop;
	}

	/// <summary>
	/// Example: a label at world y 900 with the lock at 600 gives a distance of 300, so the content
	/// tweens down by 300 over 0.5 s and the label lands on the lock line.
	/// </summary>
	public void MovingTo(int indexLabel)
	{
		// Stops scroll-rect inertia, which would otherwise keep moving the content against the
		// tween.
		UIFeatureScroll.StopMovement();
        var distance = LabelLockPosition[indexLabel].position.y - UILockPosition.position.y;
        UIContents.DOMoveY(UIContents.position.y - distance, 0.5f).SetEase(Ease.OutExpo);
	}

	private void Awake()
	{
		// Instance stays the latest awakened shop until OnDestroy clears it.
		Instance = this;
		transf = transform;
		
	}

	public	void		TurnOFFOffer()
	{
		if(OfferContent != null)
		{
			OfferContent.gameObject.SetActive(false);
		}
		CaculateSizeContent();
	}

	/// <summary>
	/// Sizes the scroll content to fit the active sections and then stacks them so index 0 ends up
	/// at the top.
	/// </summary>
	public void		CaculateSizeContent()
	{
		float SumHeight = 0f;
			
		for(int i=0;i<ShopContents.Length;i++)
		{
			if(ShopContents [i].gameObject.activeSelf)
				SumHeight += ShopContents [i].rect.height;
		}

        // Screen.height and Screen.width are ints, so the quotient is truncated: 1920 by 1080
        // gives 1, times 800 is 800 units of padding. The background gets a further 1000.
        UIContents.sizeDelta = new Vector2(UIContents.sizeDelta.x, SumHeight + (Screen.height / Screen.width * 800));
        UIContentsBackground.rectTransform.sizeDelta = new Vector2(UIContentsBackground.rectTransform.sizeDelta.x, SumHeight + (Screen.height / Screen.width * 800) + 1000f);
        // Places the content at -SumHeight, which scrolls the list back to its starting position.
        UIContents.localPosition = new Vector3(UIContents.localPosition.x, -SumHeight, UIContents.localPosition.z);

        // Walks from the last section to the first, starting from the padding. Each active
        // section's centre goes at the running total minus half its height.
        SumHeight = Screen.height / Screen.width * 800;
        // Example: padding 800, section 1 of height 300, section 0 of height 200. Section 1 is
        // placed at 1100-150 = 950, and section 0 at 1300-100 = 1200, above it.
        for (int i = ShopContents.Length - 1; i >= 0; i--)
        {
            if (ShopContents[i].gameObject.activeSelf)
            {
                SumHeight += ShopContents[i].rect.height;
                ShopContents[i].localPosition = new Vector3(0f, SumHeight - (ShopContents[i].rect.height/2f), 0f);
            }
        }
    }

	private	void	Start()
	{
		// A swipe must cover 20% of the screen height in horizontal pixels; for a 1920-pixel
		// screen that is 384. The field's initial 20 is only used before Start runs.
		DistanceWipe = Screen.height * 20 / 100;
		InitButtons();
	}

	/// <summary>
	/// Runs each time the shop is activated, including from OpenShop, after SetAction has stored
	/// the callbacks.
	/// </summary>
	private void OnEnable()
	{
        IsShopOpening = true;
		// GetInt yields 0 when the key is absent. Days of the month start at 1, so the first
		// TimeDown tick then always resets.
		Day = PlayerPrefs.GetInt("[Day]ShopReseting");

		if (GameUtils.IsInSimulationScene ())
		{
			// Starts the countdown at once and then every second; OnDisable cancels it, so it runs
			// only while the shop is active.
			InvokeRepeating ("TimeDown", 0f, 1f);
		}

		UpdateCoinsAndDiamonds();
		// Per-opening purchase counts start empty before the open callback can run and set up
		// detail views.
		Purchased.Clear();
		if (!ReferenceEquals(MoreDiamonds.Instance, null))
		{
			MoreDiamonds.Instance.CompleteAction();
		}

        if (GameUtils.IsInSimulationScene())
        {
            MonoSingleton<SimulationInstanceBehaviour>.Instance.closePanelItem();
        }

        // The open callback is consumed here so a later enable without SetAction does not repeat
        // it.
        if (!ReferenceEquals(OnCompleteOpenShop, null))
		{
			OnCompleteOpenShop();
			OnCompleteOpenShop = null;
		}

		UpdateLanguage();

		// OnTouchBackKey only acts while this assignment holds; CloseShop resets it to null.
		AppManager.mCurrentActiveDialog = this;
	}
	/// <summary>
	/// Stops the midnight countdown started in OnEnable.
	/// </summary>
	private void OnDisable()
	{
        CancelInvoke("TimeDown");
    }

	/// <summary>
	/// With IsAnimation false the labels are set at once; with true they count from their displayed
	/// values to the player's totals.
	/// </summary>
	public	void		UpdateCoinsAndDiamonds(bool IsAnimation = false)
	{
		// Skips all work while the shop is hidden; OnEnable refreshes the labels when it
		// reappears.
		if(!transform.gameObject.activeSelf)
			return;
		
		if(IsAnimation == true)
		{
			// Counter coroutines run on the scene behaviour rather than on the shop, so they keep
			// running if the shop is deactivated. A previous one is stopped first so two
			// animations never write the same label.
			if(!ReferenceEquals(LastCoinThread, null))
			{
				if (GameUtils.IsInSimulationScene())
				{
					MonoSingleton<SimulationInstanceBehaviour>.Instance.StopCoroutine(LastCoinThread);
				}
				else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
				{
					GameInstanceBehaviour.Instance.StopCoroutine(LastCoinThread);
				}
			}

            // Outside the simulation scene and State_Game no animation is started and the labels
            // keep their old text.
            if (GameUtils.IsInSimulationScene())
            {
                LastCoinThread = MonoSingleton<SimulationInstanceBehaviour>.Instance.StartCoroutine(UpdateCoinAnimation());
            }
			else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
			{
				LastCoinThread = GameInstanceBehaviour.Instance.StartCoroutine(UpdateCoinAnimation());
			}

			if(!ReferenceEquals(LastDiamondThread, null))
			{
				if (GameUtils.IsInSimulationScene())
				{
					MonoSingleton<SimulationInstanceBehaviour>.Instance.StopCoroutine(LastDiamondThread);
				}
				else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
				{
					GameInstanceBehaviour.Instance.StopCoroutine(LastDiamondThread);
				}
			}

            if (GameUtils.IsInSimulationScene())
            {
                LastDiamondThread = MonoSingleton<SimulationInstanceBehaviour>.Instance.StartCoroutine(UpdateDiamondAnimation());
            }
			else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
			{
				LastDiamondThread = GameInstanceBehaviour.Instance.StartCoroutine(UpdateDiamondAnimation());
			}
             
		}
		else
		{
			// Direct set, which UpdateCoinAnimation later parses as its starting value.
			UITextCoins.text = PlayerData.Current.coin.ToString();
			UITextDiamonds.text = PlayerData.Current.diamond.ToString();
		}

	}

	/// <summary>
	/// Moves the coin label toward PlayerData.Current.coin in 100 equal steps, one per frame.
	/// </summary>
	private	IEnumerator		UpdateCoinAnimation()
	{
	    // Starts from the number currently shown, not from a stored value.
	    float curretCoin = float.Parse(UITextCoins.text);
        // Example: shown 500, target 1500 gives a step of 10, so about 100 frames reach the
        // target.
        float ratio = (PlayerData.Current.coin - curretCoin) / 100f;
        

        // The loop ends only once the value equals the target exactly. The clamps below make the
        // last step land on the target instead of passing it.
        while (curretCoin != PlayerData.Current.coin)
        {
            if (ratio < 0f)
            {
                // When counting down, the target is the lower bound of the clamp; when counting
                // up, it is the upper bound.
                curretCoin = Mathf.Clamp(curretCoin + ratio, PlayerData.Current.coin, int.MaxValue);
            }
            else
            {
                curretCoin = Mathf.Clamp(curretCoin + ratio, 0f, PlayerData.Current.coin);
            }
	        UITextCoins.text = ((int)curretCoin).ToString();
	        yield return new WaitForEndOfFrame();
	    }

	    yield return null;
	}

	/// <summary>
	/// Same stepping as UpdateCoinAnimation, applied to the diamond label and
	/// PlayerData.Current.diamond.
	/// </summary>
	private IEnumerator UpdateDiamondAnimation()
    {
        float currentDiamond = float.Parse(UITextDiamonds.text);
        float ratio = (PlayerData.Current.diamond - currentDiamond) / 100f;


        while (currentDiamond != PlayerData.Current.diamond)
        {
            if (ratio < 0f)
            {
                currentDiamond = Mathf.Clamp(currentDiamond + ratio, PlayerData.Current.diamond, int.MaxValue);
            }
            else
            {
                currentDiamond = Mathf.Clamp(currentDiamond + ratio, 0f, PlayerData.Current.diamond);
            }
            UITextDiamonds.text = ((int)currentDiamond).ToString();
            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }

	void UpdateLanguage()
	{
        // Each optional label is written only when it is assigned; each tab and the close button
        // take their text from a child Text component.
        if (!ReferenceEquals(UILabelPowerUp, null))
        {
            UILabelPowerUp.text = Singleton<GameText>.Instance.TEXT_TITLE_MORE_POWER_UPS;
        }

		if(!ReferenceEquals(UITabFeature, null))
		{
			UITabFeature.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_TITLE_FEATURED;
		}

		if(!ReferenceEquals(UITabToys, null))
		{
			UITabToys.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_TITLE_TOYS;
		}

		if(!ReferenceEquals(UITabMerch, null))
		{
			UITabMerch.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_MERCH;
		}
		
		if(!ReferenceEquals(UICloseShop, null))
		{
			UICloseShop.GetComponentInChildren<Text>().text = Singleton<GameText>.Instance.TEXT_DAILY_REWARD_CLOSE;
		}
        for (int i = 0; i < refreshIn.Length; i++)
        {
            refreshIn[i].text = Singleton<GameText>.Instance.CATSHOP_RESFRESH_TIME;
        }
    }

	/// <summary>
	/// Looks up how often idItem has been bought during this opening, registering it with 0 if new,
	/// and passes that count to ShopConfig.Init with the item data.
	/// </summary>
	public	void	InitDetail(ShopDetails.TypeItems typeItems, string idItem, int sellPrice, ShopDetails.Currency currency, Sprite iconItems, string nameItems, bool IsSale = false, int originPrice = 0, string description = "")
	{
		int PurchasedValue = 0;
		if (!Purchased.ContainsKey(idItem))
		{
			Purchased.Add(idItem, PurchasedValue);
		}
		else
		{
			PurchasedValue = Purchased[idItem];
		}
		ShopConfig.Init(PurchasedValue, typeItems, idItem, sellPrice, currency, iconItems, nameItems, IsSale, originPrice, description);
	}
	/// <summary>
	/// Overload for an item shown by a GameObject instead of a sprite; it takes no description.
	/// </summary>
	public	void	InitDetail(ShopDetails.TypeItems typeItems, string idItem, int sellPrice, ShopDetails.Currency currency, GameObject iconItems, string nameItems, bool IsSale = false, int originPrice = 0)
	{
		int PurchasedValue = 0;
		if (!Purchased.ContainsKey(idItem))
		{
			Purchased.Add(idItem, PurchasedValue);
		}
		else
		{
			PurchasedValue = Purchased[idItem];
		}
		ShopConfig.Init(PurchasedValue, typeItems, idItem, sellPrice, currency, iconItems, nameItems, IsSale, originPrice);
	}
	/// <summary>
	/// The first call for an id stores 0 and each later call adds 1, so three calls leave 2. An id
	/// already registered by InitDetail starts counting from 0 there.
	/// </summary>
	public	void	AddPurchase(string idItem)
	{ 
		if (!Purchased.ContainsKey(idItem))
		{
			Purchased.Add(idItem, 0); 
		}
		else
		{
			Purchased[idItem]++; 
		}
	}
	/// <summary>
	/// Returns 0 for an id that has never been registered.
	/// </summary>
	public	int	PurchasedValue(string idItem)
	{
		if (!Purchased.ContainsKey(idItem))
		{
			return 0;
		}
		else
		{
			return Purchased[idItem]; 
		}
	}

	#region Wipe Curve + Button

	/// <summary>
	/// Enables the horizontal swipe between tabs handled in Update.
	/// </summary>
	public	bool		IsUseWipe;
	private	float		DistanceWipe = 20f;

    [HideInInspector]
    public Vector3 localItemScale;

	[HideInInspector]
    public ClothShopItem itemsClothes;

	private	Coroutine LastUpdate;

	/// <summary>
	/// Touch x at the start and at the latest update of the current one-finger gesture.
	/// </summary>
	private	float		XCurrent, XNext;
	/// <summary>
	/// Starts as Featured, the enum's first value, until a DoOpen method sets it.
	/// </summary>
	private	ShopTab		currTab;

	private	void	Update()
	{
		// Only single-touch gestures are read; a second finger stops the tracking.
		if(IsUseWipe && Input.touchCount == 1)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began)
			{
				XCurrent = touch.position.x;
				XNext = touch.position.x;
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				XNext = touch.position.x;
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				XNext = touch.position.x;
				// Dragging right by more than DistanceWipe moves one tab left (Toys to Featured,
				// Merch to Toys). Dragging left moves one tab right. Swipes at either end change
				// nothing.
				if(XNext - XCurrent > DistanceWipe)
				{					
                    if (currTab == ShopTab.Toys)
					{
						DoOpenFeatureContent();
					}
					else if(currTab == ShopTab.Merch)
					{
						DoOpenToysContents();
					}
				}
				else if(XCurrent - XNext > DistanceWipe)
				{
                    if (currTab == ShopTab.Featured)
					{
						DoOpenToysContents();
					}
					else if(currTab == ShopTab.Toys)
					{
						DoOpenMerchContents();
					}
				}
			}
		}
	}

	/// <summary>
	/// Slides Featured to x 0 and pushes Toys and Merch one width to the right, deactivating them
	/// when their tweens finish.
	/// </summary>
	private	void	DoOpenFeatureContent()
	{
		// Moving the tab to the last sibling draws it above the other tabs.
		UITabFeature.transform.SetAsLastSibling();

		currTab = ShopTab.Featured;

        if (!ReferenceEquals(SpriteOnActive, null))
        {
            UITabFeature.image.sprite = SpriteOnActive;
        }

        if (!ReferenceEquals(SpriteOnDeactive, null))
        {
            if (!ReferenceEquals(UITabToys, null))
            {
                UITabToys.image.sprite = SpriteOnDeactive;
                UITabMerch.image.sprite = SpriteOnDeactive;
            }
        }
		
		// Each panel is activated before tweening so it stays visible while sliding away.
		if(!ReferenceEquals(UIFeatureContents, null))
		{
			UIFeatureContents.gameObject.SetActive(true);
			// DOKill stops an earlier tween without completing it, so a stale OnComplete cannot
			// hide a panel that is now being shown.
			UIFeatureContents.rectTransform.DOKill();
			UIFeatureContents.rectTransform.DOLocalMoveX(0f, 0.4f).SetEase(Ease.OutExpo);

			if(!ReferenceEquals(UIToysContents, null))
			{
				UIToysContents.gameObject.SetActive(true);
				UIToysContents.rectTransform.DOKill();
				UIToysContents.rectTransform.DOLocalMoveX(UIToysContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
				{ 
					UIToysContents.gameObject.SetActive(false);
				});
			}

			if(!ReferenceEquals(UIMerchContents, null))
			{
				UIMerchContents.gameObject.SetActive(true);
				UIMerchContents.rectTransform.DOKill();
				UIMerchContents.rectTransform.DOLocalMoveX(UIMerchContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
				{ UIMerchContents.gameObject.SetActive(false);});
			}
		}
	}

	/// <summary>
	/// Toys slides to x 0, Featured leaves to the left and Merch to the right, matching the ShopTab
	/// order.
	/// </summary>
	private	void	DoOpenToysContents()
	{
		UITabToys.transform.SetAsLastSibling();

		currTab = ShopTab.Toys;

        if (!ReferenceEquals(SpriteOnActive, null))
        {
            UITabToys.image.sprite = SpriteOnActive;
        }

        if (!ReferenceEquals(SpriteOnDeactive, null))
        {
            if (!ReferenceEquals(UITabFeature, null))
            {
                UITabFeature.image.sprite = SpriteOnDeactive;
                UITabMerch.image.sprite = SpriteOnDeactive;
            }
        }
		
		if(!ReferenceEquals(UIToysContents, null))
		{
			UIToysContents.gameObject.SetActive(true);
			UIToysContents.rectTransform.DOKill();
			UIToysContents.rectTransform.DOLocalMoveX(0f, 0.4f).SetEase(Ease.OutExpo);

			if(!ReferenceEquals(UIFeatureContents, null))
			{
				UIFeatureContents.gameObject.SetActive(true);
				UIFeatureContents.rectTransform.DOKill();
				UIFeatureContents.rectTransform.DOLocalMoveX(-UIFeatureContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
				{ 
					UIFeatureContents.gameObject.SetActive(false);
				});
			}

			if(!ReferenceEquals(UIMerchContents, null))
			{
				UIMerchContents.gameObject.SetActive(true);
				UIMerchContents.rectTransform.DOKill();
				UIMerchContents.rectTransform.DOLocalMoveX(UIMerchContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
				{ 
					UIMerchContents.gameObject.SetActive(false);
				});
			}
		}
	}

    /// <summary>
    /// Merch slides to x 0 while Featured and Toys both leave one width to the left.
    /// </summary>
    private void DoOpenMerchContents()
    {
        UITabMerch.transform.SetAsLastSibling();

        currTab = ShopTab.Merch;

        if (!ReferenceEquals(SpriteOnActive, null))
        {
            UITabMerch.image.sprite = SpriteOnActive;
        }

        if (!ReferenceEquals(SpriteOnDeactive, null))
        {
            UITabFeature.image.sprite = SpriteOnDeactive;
            UITabToys.image.sprite = SpriteOnDeactive;
        }

        if (!ReferenceEquals(UIMerchContents, null))
        {
            UIMerchContents.gameObject.SetActive(true);
            UIMerchContents.rectTransform.DOKill();
            UIMerchContents.rectTransform.DOLocalMoveX(0f, 0.4f).SetEase(Ease.OutExpo);

            if (!ReferenceEquals(UIFeatureContents, null))
            {
                UIFeatureContents.gameObject.SetActive(true);
                UIFeatureContents.rectTransform.DOKill();
                UIFeatureContents.rectTransform.DOLocalMoveX(-UIFeatureContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
                {
                    UIFeatureContents.gameObject.SetActive(false);
                });
            }

            if (!ReferenceEquals(UIToysContents, null))
            {
                UIToysContents.gameObject.SetActive(true);
                UIToysContents.rectTransform.DOKill();
                UIToysContents.rectTransform.DOLocalMoveX(-UIToysContents.rectTransform.rect.width, 0.4f).SetEase(Ease.OutExpo).OnComplete(() => 
                {
                    UIToysContents.gameObject.SetActive(false);
                });
            }
        }
    }

	/// <summary>
	/// Called once from Start. Each call adds listeners, so a second call would make every button
	/// act twice.
	/// </summary>
	public	void	InitButtons()
	{
		if (GameUtils.IsInSimulationScene())
		{
			if (!ReferenceEquals(UI_SimulationDelegate.Instance, null))
			{
				// In the simulation scene the buy buttons are forwarded to UI_SimulationDelegate,
				// but only when it exists at Start.
				UIBuyCoins.onClick.AddListener(() =>
				{
					UI_SimulationDelegate.Instance.OnTouchCoinShopButton();
				});
				
				UIBuyDiamonds.onClick.AddListener(() =>
				{
					UI_SimulationDelegate.Instance.OnTouchDiamondShopButton();
				});
			}
			
			// Tab buttons are wired only in the simulation scene; in State_Game only the buy and
			// close buttons get listeners.
			if(!ReferenceEquals(UITabFeature, null))
			{
				UITabFeature.onClick.AddListener(() =>
				                                 {
					DoOpenFeatureContent();
				});
			}
			
			if(!ReferenceEquals(UITabToys, null))
			{
				UITabToys.onClick.AddListener(() =>
				                               {
					DoOpenToysContents();
				});
			}
			
			if(!ReferenceEquals(UITabMerch, null))
			{
				UITabMerch.onClick.AddListener(() =>
				                                {
					DoOpenMerchContents();
				});
			}
		}
		else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
		{
			// In State_Game the buy buttons reopen the shop at the Match3 coin or diamond section
			// through GameInstanceBehaviour. The callback they pass turns off the black overlay,
			// hides the resource HUD and re-enables power-up and board touch.
			UIBuyCoins.onClick.AddListener(() =>
			{
				GameInstanceBehaviour.Instance.OpenShop(OpenShopTo.Match3Coin, ()=>
				{
					GameInstanceBehaviour.Instance.black.turnOff();
					GameInstanceBehaviour.Instance.resourceHUD.SetActive(false);
					PowerUpManager.Instance.enableTouchPowerUp (-1);
					BoardBehaviours.Instance.enableBoardTouch();
				});
			});
			
			UIBuyDiamonds.onClick.AddListener(() =>
			{
				GameInstanceBehaviour.Instance.OpenShop(OpenShopTo.Match3Diamonds, ()=>
				{
					GameInstanceBehaviour.Instance.black.turnOff();
					GameInstanceBehaviour.Instance.resourceHUD.SetActive(false);
					PowerUpManager.Instance.enableTouchPowerUp (-1);
					BoardBehaviours.Instance.enableBoardTouch();
				});
			});
		}
			
		// Wired in every scene; plays the button sound before closing.
		if(!ReferenceEquals(UICloseShop, null))
		{
			UICloseShop.onClick.AddListener(() => 
			{
				Singleton<SoundController>.Instance.playButtonSound();
				CloseShop();
			});
		}
	}

	#endregion

	/// <summary>
	/// Clears the static handle so no caller reaches a destroyed shop.
	/// </summary>
	public	void	OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// Deactivating first fires OnDisable, which stops the countdown, before cameras are restored
	/// and callbacks run.
	/// </summary>
	public	void	CloseShop()
	{		
        IsShopOpening = false;
        transf.gameObject.SetActive (false);

        if (GameUtils.IsInSimulationScene())
        {
            // enable camera
            MonoSingleton<SimulationInstanceBehaviour>.Instance.MainCamera.enabled = true;
            MonoSingleton<SimulationInstanceBehaviour>.Instance.ShopCamera.enabled = false;

            // The reward coroutine is hosted on AppManager, because the shop object has just been
            // deactivated and cannot run coroutines itself.
            MonoSingleton<AppManager>.Instance.StartCoroutine(UnboxReward());
        }
        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "State_Game")
        {
            GameInstanceBehaviour.Instance.GamePlayCamera.enabled = true;
            GameInstanceBehaviour.Instance.ShopCamera.enabled = false;
        }

        // Cleared before the close callback so UnboxReward's wait can succeed, and so the callback
        // may register another dialog.
        AppManager.mCurrentActiveDialog = null;

        // The close callback is consumed, so a later close without SetAction does nothing extra.
        if (!ReferenceEquals(OnCompleteCloseShop, null))
		{
			OnCompleteCloseShop();
			OnCompleteCloseShop = null;
		}
	}

	/// <summary>
	/// Defers the reward unboxing until no dialog is registered and the dressing room is in its
	/// Disappear state. It then unboxes only if rewards are waiting.
	/// </summary>
	private IEnumerator UnboxReward()
    {
        yield return new WaitUntil(() => AppManager.mCurrentActiveDialog == null && Singleton<DressingRoomBehaviour>.Instance.state == DressingRoomBehaviour.DressingRoomState.Disappear);

        if (!ReferenceEquals(MonoSingleton<SimulationInstanceBehaviour>.Instance, null) && PlayerData.Current.rewardAcquired != null && PlayerData.Current.rewardAcquired.Count > 0)
        {
             MonoSingleton<SimulationInstanceBehaviour>.Instance.DoUnboxReward(0.2f);
        }
    }

	/// <summary>
	/// Does nothing unless the shop is the registered active dialog.
	/// </summary>
	public	override	void	OnTouchBackKey()
	{
		if(AppManager.mCurrentActiveDialog == this)
		{
			base.OnTouchBackKey();
			CloseShop();
		}
	}

	
	/// <summary>
	/// ResetTime runs first, so a day change is handled on the same tick that shows the new
	/// countdown.
	/// </summary>
	private	void	TimeDown()
	{
		ResetTime ();
		// Time left until midnight: at 14:30:15 it shows 09:29:45, at 14:30:00 it shows 09:30:00.
		System.DateTime now = System.DateTime.Now;
		int secondsLeft = HourTotal * 3600 + MinuteTotal * 60 + SecondTotal - (now.Hour * 3600 + now.Minute * 60 + now.Second);
		for (int i = 0; i < timeCoutDown.Length; i++)
		{
			timeCoutDown[i].text = (secondsLeft / 3600).ToString("00") + ":" + 
                (secondsLeft / 60 % 60).ToString("00") + ":" + 
                    (secondsLeft % 60).ToString("00");
		}
	}

	/// <summary>
	/// Compares only the day of the month. On a change it re-initialises the cat and sale shops and
	/// saves the new day so the next enable does not reset again.
	/// </summary>
	private	void	ResetTime()
	{
		if(Day != DateTime.Now.Day)
		{
			Day = DateTime.Now.Day;
			CatShop.Instance.InitMoewSlot();
            SaleOFFShop.Instance.Init();
            PlayerPrefs.SetInt("[Day]ShopReseting", Day);
		}
	}

	/// <summary>
	/// Shows a yes/no prompt over the fade overlay. Yes hides the fade and scrolls to movingTo
	/// through MovingToShop; the other two callbacks only hide the fade.
	/// </summary>
	public	void	WarnNotEnoughDiamond(string layerName = "overlay", OpenShopTo movingTo = OpenShopTo.Diamond)
	{
        OpenFade();

		AppManager.ShowYesNo(
			Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_DIAMOND_TITLE,
		    Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_DIAMOND_DESC,
            () =>
	        {
		        CloseFade();
		        MovingToShop(movingTo);
                // All three callbacks re-register the shop as the active dialog so the back key
                // reaches it again.
                AppManager.mCurrentActiveDialog = this;
            },
		    () =>
	        {
		        CloseFade();
                AppManager.mCurrentActiveDialog = this;
            },
		    () =>
	        {
		        CloseFade();
                AppManager.mCurrentActiveDialog = this;
            },
	        Singleton<GameText>.Instance.TEXT_DIALOG_YES,
	        Singleton<GameText>.Instance.TEXT_DIALOG_NOT_NOW, 0, layerName);
	}

	/// <summary>
	/// Same flow as WarnNotEnoughDiamond with the coin texts, and scrolls to the coin section by
	/// default.
	/// </summary>
	public	void	WarnNotEnoughCoin(string layerName = "overlay", OpenShopTo movingTo = OpenShopTo.Coin)
	{
        OpenFade();
		AppManager.ShowYesNo(
			Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_COIN_TITLE,
		    Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_COIN_DESC,
             () =>
	        {
		        CloseFade();
		        MovingToShop(movingTo);
                AppManager.mCurrentActiveDialog = this;
            },
		    () =>
	        {
		        CloseFade();
                AppManager.mCurrentActiveDialog = this;
            },
		    () =>
	        {
		        CloseFade();
                AppManager.mCurrentActiveDialog = this;
            },
	        Singleton<GameText>.Instance.TEXT_DIALOG_YES,
	        Singleton<GameText>.Instance.TEXT_DIALOG_NOT_NOW,0, layerName);
	}

}
