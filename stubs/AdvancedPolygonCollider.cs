// A stand-in of DigitalRuby's AdvancedPolygonCollider, an Asset Store component: here an empty component.
using UnityEngine;

namespace DigitalRuby.AdvancedPolygonCollider
{
	public class AdvancedPolygonCollider : MonoBehaviour {}
}
