/*
 * Carries the data handed to a passive trigger: the condition parameter strings, a player id and a
 * world position.
 */
using UnityEngine;

public struct PassiveItemParam
{
    public PassiveItemParam(string[] conditionParams, string playerId, Vector3 pos)
    {
        ConditionParams = conditionParams;
        PlayerId = playerId;
        Pos = pos;
    }

    public string[] ConditionParams;
    public string PlayerId;
    public Vector3 Pos;
}
