/*
 * A Unity dialog that shows a special offer built from one underscore-separated offer string. It
 * shows a title, a bonus, two reward items, a buy button priced in the offer's currency, and a
 * countdown for timed offers. SetDialogData must run first, because it parses that string into the
 * fields the other methods share. BuyOffer passes cash offers to IAPController, or takes coins or
 * diamonds from PlayerData and grants the items directly; a short balance brings up a shop alert.
 * Closing, finishing a purchase, or finding the offer unavailable each destroy the dialog and then
 * hand control back to the match-3 board, the more-turns popup or the simulation UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogOffer : Dialog
{
    // Dialog UI object
    public Text TimeText;
    public Text TitleText;
    public Text BonuxText;
    public Image Item1;
    public Image Item2;
    public Button BuyByCash;
    public Button BuyByCoin;
    public Button BuyByDiamond;
    public Button CloseButton;

    /// <summary>
    /// Sprites that GetItemImage puts on an item slot when the item type is COIN, FISH or DIAMOND.
    /// </summary>
    public Sprite Coin;
    public Sprite Fish;
    public Sprite Diamond;

    /// <summary>
    /// CASH is the first member, so an OfferCurrency field starts as CASH until SetPrice assigns
    /// another value.
    /// </summary>
    enum OfferCurrency { CASH, COIN, DIAMOND }

    // Dialog variable
    private Button _buyButton;
    /// <summary>
    /// For cash offers this holds the product ID, used as a key for the localized price and the
    /// purchase; for COIN and DIAMOND it holds the numeric amount as text.
    /// </summary>
    private string _price;
    private string _offerName;
    private string _endDate;
    private string _offerType;
    private string _bonus;
    /// <summary>
    /// Length of a timed offer in hours, because SetDialogData passes it to AddHours. A value of
    /// zero or less marks a one-time offer with no countdown.
    /// </summary>
    private int _duration;
    private List<string> _itemStrings;
    /// <summary>
    /// Filled through ref by GameUtils.formatTimeHHMM on every frame and joined with colons for
    /// TimeText.
    /// </summary>
    private string _hours;
    private string _minutes;
    private string _seconds;
    private bool _isFromEngage;
    private bool _isMoreTurnOffer;

    private OfferCurrency _offerCurrency;
    public Offer Offer;

    /// <summary>
    /// The countdown only runs for timed offers. It reads the remaining time from Offer.EndDate,
    /// which is either freshly set by SetDialogData or kept from the offer that was passed in.
    /// </summary>
    private void Update()
    {
        if (Offer != null && _duration > 0)
        {
            GameUtils.formatTimeHHMM((long)(Offer.EndDate - DateTime.UtcNow).TotalSeconds, ref _hours, ref _minutes, ref _seconds, true);
            TimeText.text = _hours + ":" + _minutes + ":" + _seconds;
        }
    }

    // Use this for initialization
    public void SetDialogData(Offer offer, bool isFromEngage = true, bool isMoreTurnOffer = false)
    {
        // Any parse or lookup failure below lands in the catch. There the dialog is removed and
        // the board (in a match) or the garden's UI is shown instead.
        try
        {
            // These flags are stored before any parsing so that the catch block, and the close
            // paths later, know which screen to restore even when parsing fails part-way.
            this._isFromEngage = isFromEngage;
            this._isMoreTurnOffer = isMoreTurnOffer;

            Offer = offer;

            // SetPrice reads segment 0 of the offer string, and DeSerializeOffer reads segments 1
            // and onward of the same string.
            SetPrice(Offer.OfferString);

            DeSerializeOffer(Offer.OfferString, out _offerName, out _offerType, out _bonus, out _endDate, out _duration, out _itemStrings);

            TitleText.text = _offerName;
            BonuxText.text = "X" + _bonus;

            SetOfferItem(_itemStrings);

            // This is the same test as IsOneTimeOffer: only offers with a positive duration show
            // the timer.
            if (_duration > 0)
            {
                TimeText.gameObject.SetActive(true);
            }
            else
            {
                TimeText.gameObject.SetActive(false);
            }

            if (isFromEngage)
            {
                // Only a dialog opened from engagement persists anything. Otherwise the existing
                // EndDate is kept, so the countdown continues from whatever time was already
                // saved.
                if (_duration > 0)
                {
                    // For example, a duration of 24 shown at 10:00 UTC sets the end to 10:00 UTC
                    // the next day, which is then saved under the "TimedOffer" key.
                    Offer.EndDate = DateTime.UtcNow.AddHours(_duration);
                    GameUtils.SaveOffer(Offer, "TimedOffer");
                }
                else
                {
                    // A one-time offer is recorded by its whole offer string in
                    // GameConsts.UsedLocalOffer, and that list is saved.
                    GameConsts.UsedLocalOffer.Add(Offer.OfferString);
                    GameUtils.SaveUsedOffer();
                }
            }
        }
        catch
        {
            Destroy(gameObject);

            // Show Board: in a match the board, or the more-turns popup the offer came from, as on close
            if (GameUtils.IsInMatch3Scene())
            {
                if (_isMoreTurnOffer)
                {
                    MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnPopUp();
                }
                else
                {
                    BoardBehaviours.Instance.enableBoardTouch();
                    MonoSingleton<GameInstanceBehaviour>.Instance.black.turnOff();
                    PowerUpManager.Instance.enableTouchPowerUp(-1);
                    MonoSingleton<GameInstanceBehaviour>.Instance.switchReadyState();
                }
            }
            else
            {
                MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
            }
        }
        
    }

    /// <summary>
    /// True when the parsed duration is zero or negative, which is the same condition that hides
    /// the timer and records the offer as used.
    /// </summary>
    public bool IsOneTimeOffer()
    {
        return _duration <= 0;
    }

    /// <summary>
    /// Fills exactly the two slots Item1 and Item2 from the first two item entries; any further
    /// entries are ignored. Each entry must have at least three comma-separated parts,
    /// "type,value1,value2". Fewer entries or parts throw, and the throw reaches the catch in
    /// SetDialogData.
    /// </summary>
    private void SetOfferItem(List<string> items)
    {
        // This only makes sure the list exists; this method does not read it.
        if (PlayerData.Current.rewardAcquired == null)
        {
            PlayerData.Current.rewardAcquired = new List<int>();
        }

        string type, value1, value2;
        string[] parseStrings;
        
        List<Image> imageItems = new List<Image> { this.Item1, this.Item2 };
        for (int i = 0; i < imageItems.Count; i++)
        {
            parseStrings = items[i].Split(',');
            type = parseStrings[0];
            value1 = parseStrings[1];
            value2 = parseStrings[2];
            GetItemImage(imageItems[i], type, value1, value2);
        }
    }

    /// <summary>
    /// For currency-like items, value2 is the amount shown on the slot's label. For CAT, value1
    /// names a prefab and also becomes the label. Types that only break, and any unknown type,
    /// leave the slot's sprite and label as they were.
    /// </summary>
    private void GetItemImage(Image item, string type, string value1, string value2)
    {
        switch (type)
        {
            case "COIN":
                item.sprite = Coin;
                item.GetComponentInChildren<Text>().text = value2;
                break;
            case "DIAMOND":
                item.sprite = Diamond;
                item.GetComponentInChildren<Text>().text = value2;
                break;
            case "FISH":
                item.sprite = Fish;
                item.GetComponentInChildren<Text>().text = value2;
                break;
            // The prefab is instantiated only to copy its Image sprite and is then destroyed.
            // OnDestroy later unloads assets that are no longer used.
            case "CAT":
			    var cat = Instantiate(Resources.Load("prefabs/ai/meowUI/" + value1)) as GameObject;
			    item.sprite = cat.GetComponent<Image>().sprite;
                item.GetComponentInChildren<Text>().text = value1;
			    Destroy(cat);
                break;
            case "TOY":
                break;
            case "CLOTHFACE":
                break;
            case "CLOTHHEAD":
                break;
            case "CLOTHWINGS":
                break;
            case "CLOTHNECK":
                break;
            case "BOXCOMMON":
                break;
            case "BOXRARE":
                break;
            case "BOXLEGENDARY":
                break;
            case "CATPAW":
                break;
            case "CATGALLOP":
                break;
            case "CATANGEL":
                break;
        }
        // Applied whatever the type, so a replaced sprite keeps its own proportions.
        item.preserveAspect = true;
    }

    #region logic method
    /// <summary>
    /// Expects "price_name_type_bonus_endDate_duration_count_item1_item2...". For example,
    /// "COIN/500_Starter_A_2_x_24_2_COIN,0,100_FISH,0,5" gives the name Starter, bonus "2", a
    /// duration of 24 and the items "COIN,0,100" and "FISH,0,5". Segment 0 is left to SetPrice.
    /// </summary>
    public static void DeSerializeOffer(string offer, out string name, out string offerType, out string bonus, out string endDate, out int duration, out List<string> items)
    {
        // Because items are split on '_' as well, item entries cannot contain an underscore.
        string[] comp = offer.Trim().Split('_');
        name = comp[1];
        offerType = comp[2];
        bonus = comp[3];
        endDate = comp[4];
        // int.Parse throws on a non-numeric duration or count, and a count larger than the number
        // of segments present throws when indexing. Both cases are handled by the caller's catch
        // when this is called from SetDialogData.
        duration = int.Parse(comp[5]);
        int numOfItem = int.Parse(comp[6]);

        items = new List<string>();
        for (int i = 0; i < numOfItem; i++)
        {
            items.Add(comp[7 + i]);
        }
    }

    #endregion

    #region UI method
    //ตั้งราคา Offer
    private void SetPrice(string offer)
    {
        // Segment 0 is either "CURRENCY/amount", such as "COIN/500" giving COIN and "500", or a
        // bare product ID with no slash, which is treated as CASH.
        string[] comp = offer.Split('_');
        string price;
        string priceCurrency = comp[0];

        string[] currencyTmp = priceCurrency.Split('/');
        if (currencyTmp.Length > 1)
        {
            price = currencyTmp[0];
            _price = currencyTmp[1];
        }
        else
        {
            price = "CASH";
            _price = currencyTmp[0];
        }
        // A currency prefix other than these three matches no case. _offerCurrency then keeps its
        // previous value and no buy button is chosen or shown.
        switch (price)
        {
            case "CASH":
                _offerCurrency = OfferCurrency.CASH;

                _buyButton = this.BuyByCash;
                // The label shows the store's localized price, looked up with the product ID held
                // in _price.
                _buyButton.GetComponentInChildren<Text>().text = MonoSingleton<IAPController>.Instance.localizedPriceWithID[_price];

                BuyByCash.gameObject.SetActive(true);
                BuyByCoin.gameObject.SetActive(false);
                BuyByDiamond.gameObject.SetActive(false);
                break;
            case "COIN":
                _offerCurrency = OfferCurrency.COIN;

                _buyButton = this.BuyByCoin;
                _buyButton.GetComponentInChildren<Text>().text = _price;

                BuyByCash.gameObject.SetActive(false);
                BuyByCoin.gameObject.SetActive(true);
                BuyByDiamond.gameObject.SetActive(false);
                break;
            case "DIAMOND":
                _offerCurrency = OfferCurrency.DIAMOND;

                _buyButton = this.BuyByDiamond;
                _buyButton.GetComponentInChildren<Text>().text = _price;

                BuyByCash.gameObject.SetActive(false);
                BuyByCoin.gameObject.SetActive(false);
                BuyByDiamond.gameObject.SetActive(true);
                break;
        }
    }
    #endregion

    #region Button Dialog
    //ปิด Dialog เมื่อกด CloseButton
    public override void OnTouchCloseButton()
    {
        base.OnTouchCloseButton();
        // The scene is restored only after the hide animation finishes and the dialog is
        // destroyed. An offer that came from the more-turns flow reopens that popup rather than
        // re-enabling the board.
        hideWithAction(() =>
        {
            Singleton<SoundController>.Instance.playButtonSound();
            Destroy(gameObject);

            if (GameUtils.IsInMatch3Scene())
            {
                if (_isMoreTurnOffer)
                {
                    MonoSingleton<GameInstanceBehaviour>.Instance.showMoreTurnPopUp();
                }
                else
                {
                    BoardBehaviours.Instance.enableBoardTouch();
                    MonoSingleton<GameInstanceBehaviour>.Instance.black.turnOff();
                    PowerUpManager.Instance.enableTouchPowerUp(-1);
                    MonoSingleton<GameInstanceBehaviour>.Instance.switchReadyState();
                }
            }
            else
            {
                MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
                // Clearing IsEngaging on the simulation scene's offer button is done here and in
                // the other close paths, but not in SetDialogData's catch.
                MonoSingleton<SimulationInstanceBehaviour>.Instance.offerButton.GetComponent<OfferButtonBehaviour>().IsEngaging = false;
            }
        });
    }

    /// <summary>
    /// This follows a successful purchase. It hides the dialog, shows the thank-you dialog and
    /// restores the scene only when that dialog's action runs. A more-turns offer calls
    /// purchaseMoreTurnSuccess rather than reopening the popup.
    /// </summary>
    public void CloseAfterBuy()
    {
        hideWithAction(() =>
        {
            Destroy(gameObject);

            AppManager.ShowDialog("prefabs/simulation/DialogThankYou", null,
                                  new System.Action(() =>
            {
                if (GameUtils.IsInMatch3Scene())
                {
                    if (_isMoreTurnOffer)
                    {
                        BoardBehaviours.Instance.purchaseMoreTurnSuccess();
                    }
                    else
                    {
                        BoardBehaviours.Instance.enableBoardTouch();
                        MonoSingleton<GameInstanceBehaviour>.Instance.black.turnOff();
                        PowerUpManager.Instance.enableTouchPowerUp(-1);
                        MonoSingleton<GameInstanceBehaviour>.Instance.switchReadyState();
                    }
                }
                else
                {
                    MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
                    MonoSingleton<SimulationInstanceBehaviour>.Instance.offerButton.GetComponent<OfferButtonBehaviour>().IsEngaging = false;
                }      
            }));
        });
    }
    #endregion

    private void OnDestroy()
    {
        // Frees assets that are no longer referenced, such as the cat prefab loaded by
        // GetItemImage.
        Resources.UnloadUnusedAssets();
    }

    public void OnTouchBuyButton()
    {
        BuyOffer();
    }

    #region BuyOffer
    /// <summary>
    /// The branch depends on the currency SetPrice chose, so SetDialogData must have run first.
    /// </summary>
    public void BuyOffer()
    {
        switch (_offerCurrency)
        {
            case OfferCurrency.CASH:
                // A product ID that IAPController does not recognise closes the dialog through
                // ShowOfferNotAvailable.
                if (IAPController.Instance.IsOfferID(_price))
                {
                    Singleton<SoundController>.Instance.playButtonSound();
                    // Disable Dialog button
                    _buyButton.interactable = false;
                    // The buy and close buttons stay disabled while the purchase runs, so the
                    // dialog cannot be bought again or closed during it. The dialog passes itself
                    // to the purchase call.
                    CloseButton.interactable = false;
                    IAPController.Instance.PurchaseSpecialOffer(_price, _offerName, _itemStrings, this);
                }
                else
                {
                    ShowOfferNotAvailable();
                }
                break;
            case OfferCurrency.COIN:
                // A non-numeric amount makes int.Parse throw out of BuyOffer, since nothing here
                // catches it.
                int price = int.Parse(_price);
                // Mathf.Abs makes "500" and "-500" cost the same. For example, 800 coins with a
                // price of 500 leaves 300, while 300 coins fails the check and brings up the
                // alert.
                if (PlayerData.Current.coin >= Mathf.Abs(price))
                {
                    // The balance is saved and the coin/diamond display of whichever scene is
                    // active is refreshed before the items are granted.
                    PlayerData.Current.coin -= Mathf.Abs(price);
                    PlayerData.Save();

                    if (GameUtils.IsInSimulationScene())
                    {
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
                    }
                    else if (GameUtils.IsInMatch3Scene())
                    {
                        MonoSingleton<GameInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
                    }

                    MonoSingleton<IAPController>.Instance.AddSpecialOfferItems(_itemStrings, this);

                    // By this point the coin and diamond values are the balances after the
                    // purchase.
                    AnalyticManager.Instance.SetBuyOfferEvents(PlayerData.Current.level, PlayerData.Current.diamond, PlayerData.Current.coin, _offerName, PlayerData.Current.coin, PlayerData.Current.diamond);
                }
                else
                {
                    // Disable Dialog button
                    _buyButton.interactable = false;
                    CloseButton.interactable = false;

                    // The buttons stay disabled while the alert is open. The first action opens
                    // the matching coin shop and enables the buttons again when that shop's
                    // callback runs. The second action closes the offer dialog.
                    AppManager.ShowAlert(Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_COIN_TITLE, Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_COIN_DESC, () =>
                    {
                        // In a match the shop opens over the board.
                        if (GameUtils.IsInMatch3Scene())
                        {
                            MonoSingleton<GameInstanceBehaviour>.Instance.OpenShop(OpenShopTo.Match3Coin, () =>
                            {
                                _buyButton.interactable = true;
                                CloseButton.interactable = true;
                            });
                            return;
                        }
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.OpenShop(OpenShopTo.Coin, () =>
                        {
                            _buyButton.interactable = true;
                            CloseButton.interactable = true;
                        });
                    }, () =>
                    {
                        // This goes through the normal close path, so the scene is restored just
                        // as it is when the close button is pressed.
                        OnTouchCloseButton();
                    }, string.Empty, 5, "overlay");
                }
                break;
            case OfferCurrency.DIAMOND:
                // This works the same as the coin branch, but charges diamonds and opens the
                // diamond shop.
                int cost = int.Parse(_price);
                if (PlayerData.Current.diamond >= Mathf.Abs(cost))
                {
                    PlayerData.Current.diamond -= Mathf.Abs(cost);
                    PlayerData.Save();

                    if (GameUtils.IsInSimulationScene())
                    {
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
                    }
                    else if (GameUtils.IsInMatch3Scene())
                    {
                        MonoSingleton<GameInstanceBehaviour>.Instance.UpdateCoinAndDiamond();
                    }

                    MonoSingleton<IAPController>.Instance.AddSpecialOfferItems(_itemStrings, this);

                    AnalyticManager.Instance.SetBuyOfferEvents(PlayerData.Current.level, PlayerData.Current.diamond, PlayerData.Current.coin, _offerName, PlayerData.Current.coin, PlayerData.Current.diamond);
                }
                else
                {
                    // Disable Dialog button
                    _buyButton.interactable = false;
                    CloseButton.interactable = false;

                    AppManager.ShowAlert(Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_DIAMOND_TITLE, Singleton<GameText>.Instance.TEXT_DIALOG_NOT_ENOUGH_DIAMOND_DESC, () =>
                    {
                        // In a match the shop opens over the board.
                        if (GameUtils.IsInMatch3Scene())
                        {
                            MonoSingleton<GameInstanceBehaviour>.Instance.OpenShop(OpenShopTo.Match3Diamonds, () =>
                            {
                                _buyButton.interactable = true;
                                CloseButton.interactable = true;
                            });
                            return;
                        }
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.OpenShop(OpenShopTo.Diamond, () =>
                        {
                            _buyButton.interactable = true;
                            CloseButton.interactable = true;
                        });
                    },
                    () =>
                    {
                        OnTouchCloseButton();
                    },
                    string.Empty, 5, "overlay");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The dialog is destroyed before the alert appears, and both of the alert's actions lead to
    /// the same restore. In a match this path always re-enables the board and never reopens the
    /// more-turns popup.
    /// </summary>
    public void ShowOfferNotAvailable()
    {
        hideWithAction(() =>
        {
            Singleton<SoundController>.Instance.playButtonSound();
            Destroy(gameObject);

            if (GameUtils.IsInMatch3Scene())
            {
                AppManager.ShowAlert(Singleton<GameText>.Instance.TEXT_SORRY, Singleton<GameText>.Instance.TEXT_OFFER_NOT_AVAILABLE, () =>
                {
                   {
                        BoardBehaviours.Instance.enableBoardTouch();
                        MonoSingleton<GameInstanceBehaviour>.Instance.black.turnOff();
                        PowerUpManager.Instance.enableTouchPowerUp(-1);
                        MonoSingleton<GameInstanceBehaviour>.Instance.switchReadyState();
                    }
                },
                () =>
                {
                    {
                        BoardBehaviours.Instance.enableBoardTouch();
                        MonoSingleton<GameInstanceBehaviour>.Instance.black.turnOff();
                        PowerUpManager.Instance.enableTouchPowerUp(-1);
                        MonoSingleton<GameInstanceBehaviour>.Instance.switchReadyState();
                    }
                }, string.Empty, -9999, "overlay");
            }
            else
            {
                AppManager.ShowAlert(Singleton<GameText>.Instance.TEXT_SORRY, Singleton<GameText>.Instance.TEXT_OFFER_NOT_AVAILABLE, () =>
                {
                    {
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
                    }
                },
                () =>
                {
                    {
                        MonoSingleton<SimulationInstanceBehaviour>.Instance.showUI(true);
                    }
                }, string.Empty, -9999, "overlay");
                // This runs right after the alert is shown, not when the alert is dismissed.
                MonoSingleton<SimulationInstanceBehaviour>.Instance.offerButton.GetComponent<OfferButtonBehaviour>().IsEngaging = false;
            }
        });
    }
    #endregion
}
