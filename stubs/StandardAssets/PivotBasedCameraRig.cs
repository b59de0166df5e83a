// Stand-in for Unity Standard Assets' UnityStandardAssets.Cameras.PivotBasedCameraRig: a rig that follows its target.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class PivotBasedCameraRig : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        // Re-targets the player when the target is gone or inactive, then follows it.
        private void Update()
        {
            if (m_Target == null || !m_Target.gameObject.activeSelf)
                FindAndTargetPlayer();
            FollowTarget(Time.deltaTime);
        }

        // Moves the rig onto the target.
        protected virtual void FollowTarget(float deltaTime)
        {
            if (m_Target == null)
                return;
            transform.position = m_Target.position;
        }

        // Targets the object tagged "Player", if there is one.
        public void FindAndTargetPlayer()
        {
            GameObject targetObj = GameObject.FindWithTag("Player");
            if (targetObj)
                m_Target = targetObj.transform;
        }
    }
}
