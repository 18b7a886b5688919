/// <summary>
/// What a one-time multiplier entry (MultiListItem) changes on the next cast of its skill: the
/// cast time or the mana cost.
/// </summary>
public enum OneTimeMultiListItemType
{
    CastTime,
    Mana
}
