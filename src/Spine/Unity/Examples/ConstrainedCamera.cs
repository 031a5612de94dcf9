/*
 * Follows the target each frame with a fixed offset, keeps the result inside the min–max box on
 * every axis, and eases the camera toward it.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Spine.Unity.Examples
{
    public class ConstrainedCamera : MonoBehaviour
    {
        public Transform target;
        public Vector3 offset;
        public Vector3 min;
        public Vector3 max;
        public float smoothing = 5f; // カメラのスムージング
        /// <summary>
        /// Runs in LateUpdate, after Update calls, so the camera reads the target's position after
        /// that frame's movement.
        /// </summary>
        void LateUpdate()
        {
            // カメラの位置をプレイヤーの位置に基づいて更新
            Vector3 targetPosition = target.position + offset;

            // x, y, z座標を制約する
            targetPosition.x = Mathf.Clamp(targetPosition.x, min.x, max.x);
            targetPosition.y = Mathf.Clamp(targetPosition.y, min.y, max.y);
            targetPosition.z = Mathf.Clamp(targetPosition.z, min.z, max.z);

            // カメラの位置をスムーズに移動
            transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing * Time.deltaTime);
        }
    }
}
