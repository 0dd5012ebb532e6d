/*
 * Holds a room id and its password string, with no behaviour.
 */
using UnityEngine;

public class SelfRoomData
{
    public int tRoomId;
    public string tPwd;
}
