using UnityEngine;

/// <summary>
/// Keeps the renderers of this object and its children (a particle effect on a stage icon) drawn
/// just in front of a widget: their materials get the render queue right after the widget's.
/// </summary>
public class RenderQueueModifier : MonoBehaviour {

	// NGUI draws its widgets from the transparent queue up, in order of depth.
	const int WIDGET_START_QUEUE = 3000;

	public UIWidget m_target;

	int mLastQueue;

	void Update() {
		if (m_target == null) {
			return;
		}

		// Set again only when the widget's depth has moved.
		int queue = WIDGET_START_QUEUE + m_target.depth + 1;
		if (queue == mLastQueue) {
			return;
		}
		mLastQueue = queue;

		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.material.renderQueue = queue;
		}
	}
}
