// Stand-in for EZ GUI's UIListItemContainer: the root of one item of a UIScrollList.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour
{
}
