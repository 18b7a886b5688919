/*
 * Groups one enemy's boss data, cast bar, UI and model objects, skills, selection flag and running
 * coroutines; the constructor sets nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyContainer
{

    public Boss.Position position;
    public Boss BossObj;
    public Character BossCharacterObj;
    public CastBar castBar;
    public GameObject UI;
    public GameObject Model;
    public GameObject ModelCreated;
    public List<Skill> BossSkillList;
    public bool selected;
    public IEnumerator attackCoroutine;
    public IEnumerator castCoroutine;

    public EnemyContainer()
    {

    }
}
