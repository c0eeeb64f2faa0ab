/*
 * Collects the game's shared settings in one class: scene names, prefab paths, tag and animation
 * names, and numeric ids for modes, candies, special lines, reward points and sound indices. Some
 * fields are mutable statics that other code reads and writes as shared game state. C# statics
 * keep their values across Unity scene loads, but they reset when the app restarts. The one
 * exception is `NumOfPuzzle`, which stores its value in PlayerPrefs and so survives restarts.
 * `randomMode` is the only method, and it draws a random mode id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using SmartLocalization;

/// <summary>
/// A plain class, not a MonoBehaviour, so it is never attached to a GameObject. Members are reached
/// through the class name, and no instance is needed.
/// </summary>
public class GameConsts{
	//const
	public const int MaximumLoadGarden = 8;
	/// <summary>
	/// A mutable counter that starts at 0 and is not persisted, so it returns to 0 on every launch.
	/// </summary>
	public static int NumberOfMissionFinish = 0;
	/// <summary>
	/// Shared flag with no owner; whatever code sets it must also clear it, because nothing here
	/// resets it.
	/// </summary>
	public static bool WaitingForClaim = false;
	/// <summary>
	/// Starts false on launch, and only code outside this class changes it.
	/// </summary>
	public static bool IsBoardMissionActive = false;

	/// <summary>
	/// Shared UI flag; like the other bools here, it is reset only by code that assigns it.
	/// </summary>
	public static bool IsOpeningDonateBox =  false;
	/// <summary>
	/// Shared UI flag, starting false.
	/// </summary>
	public static bool IsClosingPanelItem = false;
	

	/// <summary>
	/// Starts at ShareSocial.Other until some caller assigns a specific value.
	/// </summary>
	public static ShareSocial shareSocial = ShareSocial.Other;

	/// <summary>
	/// A public const is copied into each caller at compile time, so changing it only takes effect
	/// where those callers are rebuilt.
	/// </summary>
	public const string DEFAULT_PACKAGE_NAME = "com.tornelin.fancycats";
	public const string DEFAULT_APPLE_ID = "YOUR_APPLE_APP_ID";


	/// <summary>
	/// Equals DEFAULT_SCREEN_WIDTH / DEFAULT_SCREEN_HEIGHT: 1536 / 2048 = 0.75. If either size
	/// changes, update this value to keep the three consistent.
	/// </summary>
	public const float DEFAULT_CAMERA_ASPECT = 0.75f;

	/// <summary>
	/// Reference width of a portrait layout. It is held as a float so ratio maths against it stays
	/// in floating point without a cast.
	/// </summary>
	public const float DEFAULT_SCREEN_WIDTH = 1536;

	/// <summary>
	/// Reference height, taller than the width, which makes the reference aspect portrait.
	/// </summary>
	public const float DEFAULT_SCREEN_HEIGHT = 2048;

	/// <summary>
	/// Not a const: it starts at 1.0 and other code may overwrite it at runtime, so readers see
	/// whatever value was assigned last.
	/// </summary>
	public static float ScaleRatio = 1.0f;



	//mode game
	public const int DEFAULT_MODE_FEED_TYPE_ID = 0;

	/// <summary>
	/// Mode ids run from 0 to 3 with no gaps; see randomMode for which of them can be drawn at
	/// random.
	/// </summary>
	public const int DEFAULT_MODE_GIFT_TYPE_ID = 1;

	/// <summary>
	/// Third mode id in the 0 to 3 sequence.
	/// </summary>
	public const int DEFAULT_MODE_LOCKET_TYPE_ID = 2;

	/// <summary>
	/// Highest mode id.
	/// </summary>
	public const int DEFAULT_MODE_BAKING_TYPE_ID = 3;
	//local push 
	public const string DEFAULT_PUSH_NOTIFICATION_ID = "local_push";

	//states names

	public const string DEFAULT_SCENE_GAME_NAME = "State_Game";
	/// <summary>
	/// Scene names are plain strings, so a renamed scene file must be renamed here too, or every
	/// lookup by this name will fail.
	/// </summary>
	public const string DEFAULT_SCENE_SIMULATION_NAME = "State_Simulation";
	/// <summary>
	/// Variant of the simulation scene, named with the same prefix.
	/// </summary>
	public const string DEFAULT_SCENE_SIMULATION_SKY_NAME = "State_Simulation_Sky";
	/// <summary>
	/// Another simulation variant; keep the exact spelling and capitalisation.
	/// </summary>
	public const string DEFAULT_SCENE_SIMULATION_WONDERLAND_NAME = "State_Simulation_WonderLand";
	/// <summary>
	/// Scene name string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SCENE_SPLASH_NAME = "State_Splash";
	/// <summary>
	/// Scene name string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SCENE_LOADING_NAME = "State_Loading";
	/// <summary>
	/// Scene name string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SCENE_ECARDS_NAME = "State_eCards";
	/// <summary>
	/// Scene name string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SCENE_EDITOR_MODE = "State_Editor";
	/// <summary>
	/// Scene name string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SCENE_STATE_EMPTY = "State_Empty";
	/// <summary>
	/// The three friend-zone scenes differ only in their trailing digit, 1 to 3.
	/// </summary>
	public const string DEFAULT_SCENE_FRIENDZONE_NAME = "State_FriendZone1";
	/// <summary>
	/// Second of the numbered friend-zone scenes.
	/// </summary>
	public const string DEFAULT_SCENE_FRIENDZONE2_NAME = "State_FriendZone2";
	/// <summary>
	/// Third of the numbered friend-zone scenes.
	/// </summary>
	public const string DEFAULT_SCENE_FRIENDZONE3_NAME = "State_FriendZone3";
	//prefabs names
	//resources/pref
	//ab in making
	public const string DEFAULT_PREFAB_CAMERA_REGION = "prefabs/simulation/takephoto/CameraRegion";
	/// <summary>
	/// Paths are relative, use forward slashes and carry no file extension, which is the form
	/// Resources.Load expects.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_UNBLOCK_GARDEN = "prefabs/simulation/DialogUnblockGarden";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_UNBOX_REWARD = "prefabs/simulation/DialogUnboxReward";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_ALERT = "prefabs/simulation/DialogAlert";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_FORCE_UPDATE = "prefabs/simulation/DialogForceUpdate";
	/// <summary>
	/// The larger of two yes/no dialog variants; the small one has its own path below.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_YES_NO = "prefabs/simulation/DialogYesNo";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_EXTEND_POPULATION = "prefabs/simulation/DialogExtendPopulation";
	/// <summary>
	/// Small variant of the yes/no dialog.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_YES_NO_SMALL = "prefabs/simulation/DialogYesNoSmall";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_THANK_YOU = "prefabs/simulation/DialogThankYou";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_DIAMOND_SHOP = "prefabs/simulation/DialogDiamondShop";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_COIN_SHOP = "prefabs/simulation/DialogCoinShop";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_DONATE_BOX = "prefabs/simulation/DialogDonateBox";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_NO_SPACE = "prefabs/simulation/DialogNoSpace";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_STORAGE_OFFER = "prefabs/simulation/DialogStorageOffer";
	/// <summary>
	/// This dialog sits one folder deeper, in its own subfolder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_DAILY_REWARD = "prefabs/simulation/dailyreward/DialogDailyReward";
	/// <summary>
	/// The constant name and the prefab file name differ, so searching by one will not find the
	/// other.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_FREE_STUFF = "prefabs/simulation/DialogFreeCat";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_MORE_FOOD = "prefabs/simulation/DialogMoreFood";
	/// <summary>
	/// The constant name and the prefab file name differ here as well.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_MORE_MISSION = "prefabs/simulation/DialogMoreBus";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_OPTION = "prefabs/simulation/DialogOption";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_BUS_INFO = "prefabs/simulation/DialogBusInfo";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_ALBUM = "prefabs/simulation/DialogAlbum";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_OUT_OF_BATTERY = "prefabs/simulation/DialogOutOfBattery";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_POWER_UP_SHOP = "prefabs/simulation/DialogPowerupShop";
	/// <summary>
	/// Unlike most dialogs, this one lives under the puzzle folder rather than simulation.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_MORE_TURN = "prefabs/puzzle/dialog/DialogMoreTurn";
	/// <summary>
	/// Lives under the tutorial folder, even though its name has the DIALOG prefix.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_TUTORIAL_CAMERA = "prefabs/tutorial/TutorialCamera";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_RATING = "prefabs/simulation/DialogRating";
	/// <summary>
	/// Lives in a separate credit folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_CREDIT = "prefabs/credit/Credits";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_LANGUAGE_SELECT = "prefabs/simulation/DialogLanguageSelection";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_CATBOOK = "prefabs/simulation/DialogCatBook";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_ASK_FRIENDS = "prefabs/simulation/DialogAskFriends";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_FB_REQUESTS = "prefabs/simulation/DialogFBRequests";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_HALLOWEEN_PACK = "prefabs/simulation/DialogHalloweenPack";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_DDNA_OFFER = "prefabs/simulation/DialogDDNAOffer";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_CHANGE_NICK_NAME = "prefabs/simulation/DialogChangeNickName";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_GARDEN = "prefabs/simulation/DialogGarden";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_TRANSFER_DATA = "prefabs/simulation/DialogTransferData";
	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_UPLOAD_DATA = "prefabs/simulation/DialogUploadData";



	/// <summary>
	/// Path to a single prefab under the puzzle folder, not a dialog.
	/// </summary>
	public const string DEFAULT_PREFAB_ICE_CUBE = "prefabs/puzzle/IceCube";
	/// <summary>
	/// Prefab path used for friend entries.
	/// </summary>
	public const string DEFAULT_PREFAB_FRIEND = "prefabs/simulation/FBFriend";
	/// <summary>
	/// Prefab path used for request entries.
	/// </summary>
	public const string DEFAULT_PREFAB_REQUEST = "prefabs/simulation/FBRequest";
	/// <summary>
	/// Effect prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_CLAIM_FISH = "prefabs/simulation/ClaimFishEffect";

	/// <summary>
	/// The two tutorial masks differ only in their trailing digit.
	/// </summary>
	public const string DEFAULT_PREFAB_TUTORIAL_MASK_1 = "prefabs/tutorial/TutorialMask1";
	/// <summary>
	/// Second tutorial mask prefab.
	/// </summary>
	public const string DEFAULT_PREFAB_TUTORIAL_MASK_2 = "prefabs/tutorial/TutorialMask2";
	/// <summary>
	/// Tutorial prefab kept in the Visitor folder rather than the tutorial folder.
	/// </summary>
	public const string DEFAULT_PREFAB_TUTRIAL_VISIT = "prefabs/Visitor/VisitTutorial";
	/// <summary>
	/// Ends in a slash, unlike the paths above, so callers append an item name to form a full path.
	/// </summary>
	public const string DEFAULT_PREFAB_RATING_REWARD_PATH = "prefabs/Visitor/ItemReward/";


	/// <summary>
	/// Dialog prefab path under the simulation folder.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_MONETIZE_EVENT = "prefabs/simulation/DialogEventMonetize";
	/// <summary>
	/// The constant name and the prefab file name differ.
	/// </summary>
	public const string DEFAULT_PREFAB_DIALOG_COMPLETED_LIVEOPS_EVENT = "prefabs/simulation/DialogLiveOpsReward";

	/// <summary>
	/// A float default, separate from the integer turn count below.
	/// </summary>
	public const float DEFAULT_TIME_PLAY = 60.0f;

	/// <summary>
	/// Integer default turn count, distinct from the float play time above.
	/// </summary>
	public const int DEFAULT_GAME_TURN = 10;

	//swipe direction
	public const int DEFAULT_SWIPE_DIRECTION_LEFT = 1;

	/// <summary>
	/// Swipe ids go left 1, up 2, right 3, down 4, which is clockwise from left; no direction uses
	/// 0.
	/// </summary>
	public const int DEFAULT_SWIPE_DIRECTION_UP = 2;

	/// <summary>
	/// Third swipe id in the clockwise order.
	/// </summary>
	public const int DEFAULT_SWIPE_DIRECTION_RIGHT = 3;

	/// <summary>
	/// Last swipe id in the clockwise order.
	/// </summary>
	public const int DEFAULT_SWIPE_DIRECTION_DOWN = 4;

	//game play
	public const float DEFAULT_TIME_READY_GAME = 0;

	/// <summary>
	/// Its companion ready time is 0, so only a restart has a nonzero default wait here.
	/// </summary>
	public const float DEFAULT_TIME_RESTART_GAME= 2.0f;

	//tag names
	public const string DEFAULT_TAG_CANDY = "candy";

	/// <summary>
	/// Tags are compared by exact string, so the text must match the tag defined on the objects.
	/// </summary>
	public const string DEFAULT_TAG_DROP = "drop";

	/// <summary>
	/// Gift tags come as three sized variants (11, 22, 33) plus a shared "part" tag.
	/// </summary>
	public const string DEFAULT_TAG_GIFT11 = "gift11";

	/// <summary>
	/// Middle-sized gift tag.
	/// </summary>
	public const string DEFAULT_TAG_GIFT22 = "gift22";

	/// <summary>
	/// Largest gift tag.
	/// </summary>
	public const string DEFAULT_TAG_GIFT33 = "gift33";

	/// <summary>
	/// Shared "part" tag for the gift family.
	/// </summary>
	public const string DEFAULT_TAG_GIFTPART = "giftpart";

	/// <summary>
	/// Locket tags follow the same 11/22/33-plus-part pattern as the gift tags.
	/// </summary>
	public const string DEFAULT_TAG_LOCKET11 = "locket11";

	/// <summary>
	/// Middle-sized locket tag.
	/// </summary>
	public const string DEFAULT_TAG_LOCKET22 = "locket22";

	/// <summary>
	/// Largest locket tag.
	/// </summary>
	public const string DEFAULT_TAG_LOCKET33 = "locket33";

	/// <summary>
	/// Shared "part" tag for the locket family.
	/// </summary>
	public const string DEFAULT_TAG_LOCKETPART = "locketpart";

	/// <summary>
	/// The blocker family has only the 11 size plus a part tag.
	/// </summary>
	public const string DEFAULT_TAG_BLOCKER11 = "blocker11";

	/// <summary>
	/// Part tag for the blocker family.
	/// </summary>
	public const string DEFAULT_TAG_BLOCKERPART = "blockerpart";


	//candy types

	public const int DEFAULT_CANDY_1_ID = 0;

	/// <summary>
	/// Candy ids run from 0 to 18 with no gaps or repeats; a new kind needs a fresh id to keep that
	/// true.
	/// </summary>
	public const int DEFAULT_CANDY_2_ID = 1;

	/// <summary>
	/// Third plain candy id.
	/// </summary>
	public const int DEFAULT_CANDY_3_ID = 2;
	/// <summary>
	/// Fourth plain candy id.
	/// </summary>
	public const int DEFAULT_CANDY_4_ID = 3;

	/// <summary>
	/// Fifth plain candy id.
	/// </summary>
	public const int DEFAULT_CANDY_5_ID = 4;
	/// <summary>
	/// Last of the six plain candy ids.
	/// </summary>
	public const int DEFAULT_CANDY_6_ID = 5;

	/// <summary>
	/// Follows straight after the six plain candies at 6.
	/// </summary>
	public const int DEFAULT_CANDY_DIAMOND_ID = 6;

	
	/// <summary>
	/// Gift candy ids are 7 to 9. They are a separate sequence from the gift types 1 to 3 further
	/// down, so the two must not be swapped.
	/// </summary>
	public const int DEFAULT_CANDY_GIFT_1_ID = 7;

	/// <summary>
	/// Second gift candy id.
	/// </summary>
	public const int DEFAULT_CANDY_GIFT_2_ID = 8;

	/// <summary>
	/// Third gift candy id.
	/// </summary>
	public const int DEFAULT_CANDY_GIFT_3_ID = 9;


	/// <summary>
	/// Start of the obstacle-like ids, running from 10 to 12.
	/// </summary>
	public const int DEFAULT_CANDY_BLOCKER_1_ID = 10;

	/// <summary>
	/// Second obstacle-like id.
	/// </summary>
	public const int DEFAULT_CANDY_ROCK_ID = 11;

	/// <summary>
	/// Third obstacle-like id.
	/// </summary>
	public const int DEFAULT_CANDY_METAL_ID = 12;

	/// <summary>
	/// Ids 13 to 18 continue the same contiguous sequence.
	/// </summary>
	public const int DEFAULT_CANDY_FISH_ID = 13;
	/// <summary>
	/// Candy id in the contiguous sequence.
	/// </summary>
	public const int DEFAULT_CANDY_CUPCAKE_ID = 14;
	/// <summary>
	/// Candy id in the contiguous sequence.
	/// </summary>
	public const int DEFAULT_CANDY_JAMJAR_ID = 15;

	/// <summary>
	/// Candy id in the contiguous sequence.
	/// </summary>
	public const int DEFAULT_CHOCOLATE_CAT_ID = 16;
	/// <summary>
	/// Candy id in the contiguous sequence.
	/// </summary>
	public const int DEFAULT_COOKIE_ID = 17;
	/// <summary>
	/// Highest candy id.
	/// </summary>
	public const int DEFAULT_GUMMY_BEAR_ID = 18;
	//powerups

	public const float DEFAULT_CANDY_NEAR_LIMIT = 0.8f;

	//gift types

	public const int DEFAULT_GIFT_TYPE_1 = 1;

	/// <summary>
	/// Gift types start at 1, not 0.
	/// </summary>
	public const int DEFAULT_GIFT_TYPE_2 =2;

	/// <summary>
	/// Highest gift type; each type pairs with the animation name of matching number below.
	/// </summary>
	public const int DEFAULT_GIFT_TYPE_3 = 3;

	/// <summary>
	/// Animation state name for gift type 1; the string must match the clip name exactly.
	/// </summary>
	public const string DEFAULT_GIFT_TYPE_1_ANIM_NAME = "common_idle";

	/// <summary>
	/// Animation name for gift type 2.
	/// </summary>
	public const string DEFAULT_GIFT_TYPE_2_ANIM_NAME = "rare_idle";

	/// <summary>
	/// Animation name for gift type 3.
	/// </summary>
	public const string DEFAULT_GIFT_TYPE_3_ANIM_NAME = "legendary_idle";

	//lasers
	//none
	public const int DEFAULT_CANDY_NONE = 0; 
	//normal line

	public const int DEFAULT_CANDY_NORMAL_LINE = 1;
	//special line

	public const int DEFAULT_CANDY_SPECIAL_LINE_LEFTRIGHT = 2;

	/// <summary>
	/// Special-line values run from 0 (none) to 5 with no gaps.
	/// </summary>
	public const int DEFAULT_CANDY_SPECIAL_LINE_TOPDOWN = 3;

	/// <summary>
	/// Special-line value in the 0 to 5 sequence.
	/// </summary>
	public const int DEFAULT_CANDY_SPECIAL_SQUARE = 4;

	/// <summary>
	/// Highest special-line value.
	/// </summary>
	public const int DEFAULT_CANDY_SPECIAL_SPHERE = 5;

	//point reward

	public const int DEFAULT_REWARD_POINT_LINE_LEFTRIGHT_ID = 0;

	/// <summary>
	/// Reward point ids run from 0 to 8: single specials first, then combinations of two specials.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_LINE_TOPDOWN_ID = 1;

	/// <summary>
	/// Single-special reward id.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_SQUARE_ID = 2;

	/// <summary>
	/// Last single-special reward id.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_SPHERE_ID = 3;

	/// <summary>
	/// First of the combination reward ids.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_LINE_VS_LINE_ID = 4;

	/// <summary>
	/// A line-with-square combination has two ids, one per line orientation.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_LINE_VS_SQUARE_LEFT_RIGHT_ID = 5;

	/// <summary>
	/// Top-down counterpart of the id above.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_LINE_VS_SQUARE_TOP_DOWN_ID = 6;

	/// <summary>
	/// Combination reward id.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_SQUARE_VS_SQUARE_ID = 7;

	/// <summary>
	/// Highest reward point id.
	/// </summary>
	public const int DEFAULT_REWARD_POINT_SPHERE_VS_SPHERE_ID = 8;


	//effects

	public const string DEFAULT_EFFECT_SQUARE_NAME = "3x3activ";

	/// <summary>
	/// Effect names are looked up by exact text, spelling included, so leave the value as it is.
	/// </summary>
	public const string DEFAULT_EFFECT_LINE_LEFTRIGHT_NAME = "4activ_horizon";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_LINE_TOPDOWN_NAME = "4activ_vetical";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_SPECIAL_APPEAR_NAME = "appear";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_SPECIAL_FUSION_NORMAL_NAME = "fusion_normal";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_SPECIAL_FUSION_MONSTER_NAME = "fusion";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_LINE_VS_SQUARE_NAME = "3x3vs4";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SQUARE_VS_SQUARE_NAME = "33x33";

	/// <summary>
	/// Sphere-with-sphere comes in fusion and active variants, each with its own name.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_SPHERE_FUSION_NAME = "5_GodCat_55";

	/// <summary>
	/// Active variant of the sphere-with-sphere effect.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_SPHERE_ACTIVE_NAME = "5_active_normal";

	/// <summary>
	/// Sphere-with-square effect, fusion variant.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_SQUARE_FUSION_NAME = "5_GodCat_explode";

	/// <summary>
	/// Sphere-with-square effect, active variant.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_SQUARE_ACTIVE_NAME = "5_active_explode";

	/// <summary>
	/// Sphere-with-line effect, fusion variant.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_LINE_FUSION_NAME = "5_GodCat_striple";

	/// <summary>
	/// Sphere-with-line effect, active variant.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_LINE_ACTIVE_NAME = "5_active_striple";

	/// <summary>
	/// Has a fusion name only, with no active counterpart.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_VS_NORMAL_FUSION_NAME = "5_GodCat_normal";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_COMBO_SPECIAL_SPHERE_REPLACE_NAME = "5_replace";

	/// <summary>
	/// Effect name, matched by exact text.
	/// </summary>
	public const string DEFAULT_EFFECT_SHUFFLE_NAME = "Shuffle_appear";

	//hint
	public const int DEFAULT_HINT_DIRECTION_LEFTRIGHT = 1;

	/// <summary>
	/// Hint directions 1 and 2 share values with swipe left and up, so mixing the two groups would
	/// silently compare equal.
	/// </summary>
	public const int DEFAULT_HINT_DIRECTION_TOPDOWN = 2;

	/// <summary>
	/// Hint animation name, matched by exact text.
	/// </summary>
	public const string DEFAULT_HINT_ANIM_LEFT = "Hint_Left";

	/// <summary>
	/// Hint animation name, matched by exact text.
	/// </summary>
	public const string DEFAULT_HINT_ANIM_RIGHT = "Hint_Right";

	/// <summary>
	/// The value says "Up" while the constant says TOP.
	/// </summary>
	public const string DEFAULT_HINT_ANIM_TOP = "Hint_Up";

	/// <summary>
	/// Hint animation name, matched by exact text.
	/// </summary>
	public const string DEFAULT_HINT_ANIM_DOWN = "Hint_Down";

	//time 
	public const float DEFAULT_SPHERE_DELAY_TIME = 0.1f;

	/// <summary>
	/// 0.01 is fifty times shorter than the 0.5 below, so the per-candy delay is much shorter than
	/// the overall delay.
	/// </summary>
	public const float DEFAULT_COMBO_SPECIAL_LINE_VS_SQUARE_CANDY_DELAY_TIME = 0.01f;

	/// <summary>
	/// Combo delay value; see the per-candy delay above.
	/// </summary>
	public const float DEFAULT_COMBO_SPECIAL_LINE_VS_SQUARE_DELAY_TIME = 0.5f;

	//marker for Master Audio

	//new sound
	public const int DEFAULT_SOUND_1STAR_INDEX = 0;

	/// <summary>
	/// Sound indices run from 0 to 76 with no gaps across every group, so a new sound should take
	/// 77 to keep existing indices unchanged.
	/// </summary>
	public const int DEFAULT_SOUND_2STAR_INDEX = 1;

	/// <summary>
	/// Sound index in the contiguous 0 to 76 range.
	/// </summary>
	public const int DEFAULT_SOUND_3STAR_INDEX = 2;

	/// <summary>
	/// Sound index in the contiguous 0 to 76 range.
	/// </summary>
	public const int DEFAULT_SOUND_BACKGROUND_MUSIC_INDEX = 3;

	/// <summary>
	/// Sound index in the contiguous 0 to 76 range.
	/// </summary>
	public const int DEFAULT_SOUND_DROP_INDEX = 4;

	/// <summary>
	/// Sound index in the contiguous 0 to 76 range.
	/// </summary>
	public const int DEFAULT_SOUND_END_GAME_INDEX = 5;
	//Change sound
	public const int DEFAULT_SOUND_MATCH3_1_INDEX = 6;

	/// <summary>
	/// Match-3 sounds take five consecutive indices, 6 to 10.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH3_2_INDEX = 7;

	/// <summary>
	/// Match-3 sound index.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH3_3_INDEX = 8;

	/// <summary>
	/// Match-3 sound index.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH3_4_INDEX = 9;

	/// <summary>
	/// Last of the five match-3 sound indices.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH3_5_INDEX = 10;

	/// <summary>
	/// Each match type has a plain index and an activate index directly after it.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH4_INDEX = 11;

	/// <summary>
	/// Activate index for match-4.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH4_ACTIVATE_INDEX = 12;

	/// <summary>
	/// Plain index for match-5.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH5_INDEX = 13;

	/// <summary>
	/// Activate index for match-5.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH5_ACTIVATE_INDEX = 14;

	/// <summary>
	/// Plain index for match-33.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH33_INDEX = 15;

	/// <summary>
	/// Activate index for match-33.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH33_ACTIVATE_INDEX = 16;

	/// <summary>
	/// Last index in the first sound group.
	/// </summary>
	public const int DEFAULT_SOUND_SWAP_INDEX = 17;
	//bonus sound

	public const int DEFAULT_SOUND_MATCH5_CAT_TALK = 18;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_COMBO_33_4_ACTIVATE= 19;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_COMBO_33_4_HAND = 20;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_MEOW_WAR_CAT1 = 21;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_MEOW_WAR_CAT2 = 22;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_END_GAME_FAIL = 23;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_FEED_END_GAME_CAT = 24;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_GIFT_COLLECT = 25;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LOCKET_EXPLODE = 26;

	//new sound
	public const int DEFAULT_SOUND_GIFT_FLY = 27;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LOCKET_SHAKE = 28;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LADYBUG_FLY = 29;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LADYBUG_HIT = 30;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_POWERUP_HIT = 31;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH5_SHOOT = 32;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SHUFFLE = 33;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LOCKET_HIT = 34;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_BENTO_HIT = 35;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_MATCH5_TURN_TO_SPECIAL = 36;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_MEOW_WAR_BACKGROUND = 37;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_UNBOX_GIFT_LAND = 38;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_UNBOX_GIFT_REVEAL = 39;

	/// <summary>
	/// Last index before the simulation sound group.
	/// </summary>
	public const int DEFAULT_SOUND_LEVEL_UP_PAPER_GUN = 40;



	//sound for simulation

	public const int DEFAULT_SOUND_SIMULATION_BACKGROUND_MUSIC = 41;

	/// <summary>
	/// Simulation sounds continue the same sequence, from 41 to 61.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CAT_TALK_1 = 42;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CAT_TALK_2 = 43;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CHILLI_THEME = 44;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CAT_DARE = 45;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_DOG_BARK = 46;


	/// <summary>
	/// Environment sounds take four consecutive indices, 47 to 50.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_ENVIROMENT_1 = 47;


	/// <summary>
	/// Environment sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_ENVIROMENT_2 = 48;

	/// <summary>
	/// Environment sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_ENVIROMENT_3 = 49;

	/// <summary>
	/// Last environment sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_ENVIROMENT_4 = 50;


	/// <summary>
	/// Footstep sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_FOOT_STEP_1 = 51;

	/// <summary>
	/// Footstep sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_FOOT_STEP_2 = 52;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_BACKGROUND_MUSIC_SHOP = 53;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_BACKGROUND_MUSIC_BOX = 54;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_MOUSE = 55;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_TOUCH_CAT_LIE = 56;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_TURN_TO_SPECIAL = 57;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_TOUCH_CAT_WASH_FACE = 58;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_TOUCH_CAT_RUN_AWAY = 59;

	/// <summary>
	/// Simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CAT_NOTICE = 60;

	/// <summary>
	/// Last simulation sound index.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CHILLI_REPEAT = 61;
	//buttons

	public const int DEFAULT_SOUND_BUTTON = 62;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_BUY_SUCCESS = 63;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_CAMERA = 64;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_COIN = 65;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_GIANTSTEP = 66;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_GRASS = 67;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_LEAF = 68;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_SNOW = 69;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_SIMULATION_SHOP_OPEN = 70;
	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_LOADING_BACKGROUND_MUSIC = 71;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_ROCK_HIT = 72;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_ROCK_BREAK = 73;

	/// <summary>
	/// Sound index in the contiguous range.
	/// </summary>
	public const int DEFAULT_SOUND_ICE_CUBE_HIT = 74;

	/// <summary>
	/// The two fireworks constants drop the SOUND word but still continue the index sequence.
	/// </summary>
	public const int DEFAULT_FIREWORKS_SHOOT = 75;

	/// <summary>
	/// Highest sound index.
	/// </summary>
	public const int DEFAULT_FIREWORKS_EXPLOSION = 76;

	//Local Variables Name

	public const string DEFAULT_KEY_HAS_USE_CAT_PAW = "HAS_USE_CAT_PAW";

	/// <summary>
	/// A key string; changing it would stop any value stored under the old key from being found.
	/// </summary>
	public const string LANG_CODE_KEY = "LANG_CODE";

	//tag 
	public const string DEFAULT_CAT_ITEM_TAG = "catitem";

	/// <summary>
	/// Tag string, matched by exact text.
	/// </summary>
	public const string DEFAULT_CLOTH_ITEM_TAG = "clothitem";


	/// <summary>
	/// A float even though it is a whole number.
	/// </summary>
	public const float DEFAULT_PANEL_ITEM_OFFSET = 40;
	//player prefs

	public const string DEFAULT_NEW_ITEM_QUANTITY= "newitems";


	/// <summary>
	/// A separate value from MaximumLoadGarden near the top of the class.
	/// </summary>
	public const int DEFAULT_MAX_CAPACITY_OF_GARDEN = 9;


	//AI
	public const float DEFAULT_MAX_TIME_REGENT_LOVE_MASTER = 15;

	//Shop 
	public const string DEFAULT_SHOP_HAS_REFRESH_FEATURED = "refresh_featured_shop";

	/// <summary>
	/// Key string, matched by exact text.
	/// </summary>
	public const string DEFAULT_SHOP_NEW_ITEM_UNLOCKED = "new_item_unlocked";

	//Resources Path for AI

	public const string DEFAULT_MEOW_RENDERER_PREFAB_PATH = "prefabs/ai/meowrenderer/";

	/// <summary>
	/// Folder path ending in a slash; callers append a name to it.
	/// </summary>
	public const string DEFAULT_MEOW_UI_PREFAB_PATH = "prefabs/ai/meowUI/";

	/// <summary>
	/// Folder path ending in a slash.
	/// </summary>
	public const string DEFAULT_CLOTH_ATTACHER_PATH = "prefabs/ai/clothattachers/";

	/// <summary>
	/// Folder path ending in a slash.
	/// </summary>
	public const string DEFAULT_OPENBOX_PATH = "prefabs/simulation/openbox/";

	/// <summary>
	/// Upper bound constant.
	/// </summary>
	public const int MAX_MEOW = 44;

	/// <summary>
	/// Upper bound constant.
	/// </summary>
	public const int MAX_LEVEL = 16;

	/// <summary>
	/// Integer constant.
	/// </summary>
	public const int FRIEND_SEND_FISH = 30;

	/// <summary>
	/// Folder path ending in a slash, like the AI paths above.
	/// </summary>
	public const string DEFAULT_RESOURCES_ITEMS = "prefabs/simulation/ware/cloth/shop/item/";

	/// <summary>
	/// Random.Range with int arguments never returns its upper bound, so this gives 0, 1 or 2. Mode
	/// id 3 is therefore never picked here.
	/// </summary>
	public static int randomMode(){
		return UnityEngine.Random.Range (0,3);
	}
	/// <summary>
	/// Unlike the other statics, this value is stored in PlayerPrefs under "NumOfWinPuzzle", so it
	/// survives restarts.
	/// </summary>
	public static int NumOfPuzzle{
		// There is no PlayerPrefs.Save call here; the write reaches disk when Unity saves its
		// prefs on quit, or when other code calls Save.
		set{ PlayerPrefs.SetInt ("NumOfWinPuzzle", value);}
		// Returns 0 when the key has never been set. Renaming the key string would lose counts
		// already stored.
		get{ return PlayerPrefs.GetInt ("NumOfWinPuzzle", 0); }
	}
   
    /// <summary>
    /// Key string for backup data.
    /// </summary>
    public const string BACKUP = "BackupData";
    /// <summary>
    /// Key string for transfer data.
    /// </summary>
    public const string TRANSFER_DATA = "TransferData";
    /// <summary>
    /// Storage reference root held as a plain string.
    /// </summary>
    public const string FIREBASE_REF = "gs://game-storage.example";

    /// <summary>
    /// Uppercase key strings, matched by exact text.
    /// </summary>
    public const string DEFAULT_UNBOX = "UNBOX";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_EARNCOINS = "EARNCOINS";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_TAPCAT = "TAPCAT";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_FEEDCATS = "FEEDCATS";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_FISHING = "FISHING";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_TOY = "TOY";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_COLLECT= "COLLECT";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_SPECIAL_TOY = "SPECIAL_TOY";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_COLLECT_PIECE = "COLLECT_PIECE";
    /// <summary>
    /// Key string, matched by exact text.
    /// </summary>
    public const string DEFAULT_CREATE_PIECE = "CREATE_PIECE";
    /// <summary>
    /// Last of the uppercase key strings.
    /// </summary>
    public const string DEFAULT_EARN_STARS = "EARN_STARS";

    //self sdk

    public const string EVENT_OFFER_DECISION_POINT = "OfferDecisionPoint";
    /// <summary>
    /// Decision-point names are used by their exact text, so keep each value as written even where
    /// it differs from the constant name.
    /// </summary>
    public const string EVENT_OFFER_MATCH3_DECISION_POINT = "OfferMatch3DecisionPoint";
    /// <summary>
    /// Local decision-point name, used by exact text.
    /// </summary>
    public const string LOCAL_OFFER_OUT_OF_MOVE_DECISION_POINT = "OfferOutOfMoveDesicionPoint";
    /// <summary>
    /// Local decision-point name, used by exact text.
    /// </summary>
    public const string LOCAL_OFFER_LEVEL_UP_DECISION_POINT = "OfferLevelUpDecisionPoint";
    /// <summary>
    /// Local decision-point name, used by exact text.
    /// </summary>
    public const string LOCAL_OFFER_OUT_OF_CAT_ANGEL_DECISION_POINT = "OfferOutOfCatAngelDecisionPoint";
    /// <summary>
    /// Local decision-point name, used by exact text.
    /// </summary>
    public const string LOCAL_OFFER_UNLOCK_GARDEN_DECISION_POINT = "OfferUnlockGardenDecisionPoint";
    /// <summary>
    /// Local decision-point name, used by exact text.
    /// </summary>
    public const string LOCAL_OFFER_MISSION_DECISION_POINT = "OfferMissionDecisionPoint";
    /// <summary>
    /// Decision-point name, used by exact text.
    /// </summary>
    public const string MONETIZE_EVENT_DECISION_POINT = "MonetizeEventDecisionPoint";

    /// <summary>
    /// Shared flag that resets to false only on relaunch or when other code clears it.
    /// </summary>
    public static bool IsJustLevelUp = false;
    /// <summary>
    /// Shared flag; like the others, other code must clear it.
    /// </summary>
    public static bool IsOfferInMatch3Cached = false;
    /// <summary>
    /// Has no initializer, so it stays null until some code assigns a list; reading or adding to it
    /// before then throws NullReferenceException.
    /// </summary>
    public static List<string> UsedLocalOffer;
    /// <summary>
    /// Three separate static ints declared on one line, totalling 11. They are not const, so
    /// runtime code can change them.
    /// </summary>
    public static int NUM_OF_EARTH_GARDEN = 5, NUM_OF_SKY_GARDEN = 3, NUM_OF_WONDERLAND_GARDEN = 3;

    /// <summary>
    /// Null until assigned, so readers must check for null first.
    /// </summary>
    public static DDNAOffer TimeOffer = null;
    /// <summary>
    /// Also starts null, independently of TimeOffer.
    /// </summary>
    public static DDNAOffer CachedOffer = null;

    /// <summary>
    /// Shared flag, starting false.
    /// </summary>
    public static bool IsCopyDataFromStreamingAsset = false;
    /// <summary>
    /// Shared flag, starting false.
    /// </summary>
    public static bool IsReadyToShowVideoAds = false;
    /// <summary>
    /// Shared flag, starting false.
    /// </summary>
    public static bool IsJustBackFromMatch3 = false;
    /// <summary>
    /// Written in uppercase like a constant but is a mutable static int that starts at 24.
    /// </summary>
    public static int HOURS_OF_GROOMING = 24;
}
