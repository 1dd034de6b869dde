/// <summary>
/// Serializable entry pairing a scene name and ad type with an integer useIt value.
/// </summary>
[System.Serializable]
public class SelectiveAdSequence {
    public int useIt;
    public string sceneName;
    public AdTypes adType;
}
