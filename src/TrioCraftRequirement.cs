/// <summary>
/// One cost line of a trio craft: the material key ("GOLD" and "MUTATION_CRYSTAL" are paid from the
/// player's gold and crystals, any other key from the material store) and how many it takes.
/// </summary>
[System.Serializable]
public class TrioCraftRequirement
{
    public string matKey;
    public long amount;

    public TrioCraftRequirement(string _matKey, long _amount)
    {
        matKey = _matKey;
        amount = _amount;
    }
}
