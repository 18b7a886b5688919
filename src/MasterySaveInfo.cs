[System.Serializable]
public class MasterySaveInfo
{
    /// <summary>
    /// Leaves classType at its default; level still starts at 1 through its field initializer,
    /// everything else at zero.
    /// </summary>
    public MasterySaveInfo()
    {

    }

    public MasterySaveInfo(Talent.ClassType _classType)
    {
        classType = _classType;

        level = 1;
        unSpentMasteryPoint = 0;
        spentMasteryPoint = 0;

        currentExp = 0;
        accumulatedExp = 0;
    }
    
    public int level = 1;                       // 마스터리 레벨
    public int unSpentMasteryPoint;     // 미사용 포인트
    public int spentMasteryPoint;       // 사용한 포인트
    public Talent.ClassType classType;  // 클래스 타입
    public long currentExp;             // 현재 경험치
    public long accumulatedExp;         // 누적 경험치
}
