/*
 * Holds an item type number on a reward slot object.
 */
using UnityEngine;

public class ItemTipProperty : MonoBehaviour
{
	public int type;
}
