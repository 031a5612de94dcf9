/*
 * Spends health on each Space press and mirrors it in the text, gauge and Spine animation: a hit
 * plays, then idle is queued to loop after it, and death plays once health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Spine.Unity.Examples
{
	/// <summary>HP</summary>
	public class AttackSpineboy : MonoBehaviour
	{
		public SkeletonAnimation spineboy;

		public SpineGauge gauge;

		public Text healthText;

		const int maxHealth = 100;

		int currentHealth = maxHealth;

		void Update()                               //スタミナ関連
		{
			if ( Input.GetKeyDown(KeyCode.Space) )
			{
				// Ten per press: 100 becomes 90, shown as "90/100", with a gauge fill of 0.9.
				currentHealth -= 10;
				healthText.text = currentHealth + "/" + maxHealth;

				if ( currentHealth > 0 )
				{
					spineboy.AnimationState.SetAnimation(0, "hit", false);                 //バウンド
					spineboy.AnimationState.AddAnimation(0, "idle", true, 0f);

					gauge.fillPercent = ( currentHealth / (float)maxHealth );
				}
				else if ( currentHealth >= 0 )
				{
					gauge.fillPercent = 0f;
					spineboy.AnimationState.SetAnimation(0, "death", false).TrackEnd = float.PositiveInfinity;
				}
			}
		}
	}
}
