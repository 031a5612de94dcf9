/*
 * Turns Unity input into calls on the model: the raw horizontal axis every frame, shooting while
 * the button is held, and jumping on the press frame.
 */
using UnityEngine;
using Spine.Unity.Examples;
using Spine;
using Spine.Unity;

namespace Spine.Unity.Examples
{
	// Attach this to a parent GameObject that also contains a SkeletonAnimation and SpineboyBeginnerModel component.
	public class SpineboyBeginnerInput : MonoBehaviour
	{
		public SpineboyBeginnerModel model;
		public string horizontalAxis = "Horizontal";
		public string attackButton = "Fire1";
		public string jumpButton = "Jump";

		void OnValidate()
		{
			// In the editor, fills an empty model slot from this GameObject.
			if (model == null)
				model = GetComponent<SpineboyBeginnerModel>();
		}

		void Update()
		{
			if (model == null) return;

			float x = Input.GetAxisRaw(horizontalAxis);
			model.TryMove(x);

			if (Input.GetButton(attackButton))
				model.TryShoot();
			if (Input.GetButtonDown(jumpButton))
				model.TryJump();
		}
	}
}
