/*
 * MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace SelbeRio.Common
{
public class ScreenShotHelper : MonoBehaviour {
}
}
