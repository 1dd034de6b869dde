/// <summary>
/// The scenes of the game, by their scene names.
/// </summary>
public enum Scenes { SplashScreen, MainMenu, LevelSelection, PlayerSelection, LoadingScreen, GamePlay }

public enum GameMode { LevelMode, SurvivalMode }

public enum GameState { None, GamePaused, GameResumed, GameLoose }

/// <summary>
/// The kind of ad a scene shows; the server sends them as 0, 1, 2.
/// </summary>
public enum AdTypes { NetworkAd, CrossPromo, Both }

/// <summary>
/// One clip for each in GDK_SFXController, in this order.
/// </summary>
public enum SoundType { ButtonPressed, MenusMusic, GamePlayMusic, VirtualItemPurchased, CurrencyItemPurchase, LevelFailed, LevelComplete, CountDown }

public enum CurrencyTypes { Coin }

public enum ItemPurchaseTypes { None, LevelBased, VirtualItem, CurrencyItem }

/// <summary>
/// The ad kinds of the server's network sequences, by the names it sends.
/// </summary>
public enum NetworkAdType { Banner, Interstitial, RewardedVideo, NativeAd }
