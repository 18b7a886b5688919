/// <summary>
/// Fixed ids and thresholds the config and idle code compare against.
/// </summary>
public static class Constants
{
    // Put between localized parts when they are joined into one text.
    public const string DEFAULT_TOOLTIP_SPACE = " ";

    public enum LevelIds
    {
        SANGUINE_PROVINCE = 10,
    }

    /// <summary>
    /// Outcomes of a success roll; the roll reads 1 as a success (a legendary on the Dice of Greed).
    /// </summary>
    public enum ConstSuccessOutcome
    {
        ZERO = 0,
        NEGAITVE_ONE = 1,
    }

    /// <summary>
    /// Player levels at which the highest monster level reaches its next step; each step reached
    /// adds one minimum attribute to a rolled artifact.
    /// </summary>
    public enum PlayerLevelWithMaxMonsterLevel
    {
        TWO = 20,
        THREE = 40,
        FOUR = 60,
        FIVE = 80,
    }
}
