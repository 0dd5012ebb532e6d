/*
 * Plain data holder with four public string fields and no behaviour.
 */
using UnityEngine;

public class Slot
{
    public string iconName;

    public string name;

    public string number;

	public string Description;

}
