/*
 * Plain serializable data classes that describe the game play screen and the levels, set in the
 * Inspector and read by other code; none of them has any behaviour. The [Serializable] attribute
 * lets Unity show and save each class as a nested group of fields inside a component. The timer,
 * secondary players and rewards each have their own Enable flag beside their data.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BrireLio.GameDevKit.GameController
{
    /// <summary>
    /// The game play scene's panels and texts.
    /// </summary>
    [Serializable]
    public class GamePlayUI
    {
        /// <summary>
        /// The game play scene's panel objects, each a separate GameObject.
        /// </summary>
        public GameObject PauseScreen, LevelBrief, LevelFailed, LevelComplete, GameComplete, RewardsPanel, GameTimer, ReasonPanel, SettingsScreen;
        public Text ObjectiveText, TimerText, BriefingText, ReasonText;
        /// <summary>
        /// Several reward texts, kept as an array rather than as single fields.
        /// </summary>
        public Text[] RewardsText;
        public Image ReasonIcon;
    }

    [Serializable]
    public class PlayerAttributes
    {
        public GameObject PlayerObject;
        public CanvasGroup PlayerControls;
    }

    [Serializable]
    public class LevelData
    {
        public GameObject LevelObject;
        /// <summary>
        /// Objectives in the order they are listed; each pairs an instruction with a marker and an
        /// event.
        /// </summary>
        public Objective[] Objectives;
        public LevelItem[] Items;
        public PrimaryPlayer PrimaryPlayer;
        public bool EnableSecondaryPlayers;
        public SecondaryPlayer[] SecondaryPlayers;
        /// <summary>
        /// Minutes and Seconds give the level's time and belong with EnableTimer.
        /// </summary>
        public bool EnableTimer;
        public int Minutes, Seconds;
        /// <summary>
        /// Multiline gives the brief a multi-line text box in the Inspector.
        /// </summary>
        [Multiline]
        public string LevelBrief;
        public bool EnableRewards;
        /// <summary>
        /// One entry per currency; each holds its own list of time-based conditions.
        /// </summary>
        public LevelReward[] LevelRewards;
    }

    [Serializable]
    public class Objective
    {
        public string Instruction;
        public GameObject ObjectiveMarker;
        /// <summary>
        /// A UnityEvent, so its listeners can be set in the Inspector without code.
        /// </summary>
        public UnityEvent OnObjectiveComplete;
    }

    /// <summary>
    /// An object placed at its spawn point when the level starts.
    /// </summary>
    [Serializable]
    public class LevelItem
    {
        public GameObject Item;
        public Transform SpawnPoint;
    }

    [Serializable]
    public class PrimaryPlayer
    {
        /// <summary>
        /// Which player to use, given as an index.
        /// </summary>
        public int PlayerIndex;
        public Transform SpawnPoint;
        [Tooltip("Spawn points used in turn each time the player lands and the level goes on.")]
        public Transform[] ExtraSpawns;
    }

    [Serializable]
    public class SecondaryPlayer
    {
        public int PlayerIndex;
        /// <summary>
        /// Where this secondary player starts.
        /// </summary>
        public Transform SpawnPoint;
    }

    [Serializable]
    public class LevelReward
    {
        public CurrencyTypes RewardType;
        public RewardCondition[] RewardConditions;
    }

    /// <summary>
    /// The reward given when the time left, in percent of the level's time, is within MinMaxTime (x to y).
    /// </summary>
    [Serializable]
    public class RewardCondition
    {
        /// <summary>
        /// x is the lower bound and y is the upper bound, both in percent of the level's time. For
        /// example, (50, 100) pays when half or more of the time is left.
        /// </summary>
        public Vector2 MinMaxTime;
        public int RewardAmount;
    }

    [Serializable]
    public class GameOverReason
    {
        public Sprite Icon;
        public string Reason;
    }
}
