/*
 * Playable behaviour for a timeline clip that sets its bound GameObject active or inactive. Each
 * frame it checks the bound object's state and, if that differs from the target state, applies the
 * target only when an int reference compares true against a fixed number. Its fields are set
 * through the clip asset's template.
 */
using DraneTro.Refs;
using UnityEngine;
using UnityEngine.Playables;

namespace DraneTro.Timeline.ConditionActivation
{
    [System.Serializable]
    public class ConditionActivationBehaviour : PlayableBehaviour
    {
        public IntReference value;
        public Condition condition;
        public int comparable;
        public bool active;

        public override void ProcessFrame(Playable playable, FrameData info, object playerData)
        {
            var bindingGameObject = playerData as GameObject;

            // Acts only when the binding is a live GameObject and a change is needed, so a frame
            // where the state already matches does nothing.
            if (bindingGameObject && bindingGameObject.activeSelf != active && IsConditionTrue())
            {
                bindingGameObject.SetActive(active);
            }
        }

        private bool IsConditionTrue()
        {
            // With no reference set, the clip changes the object with no condition at all.
            if (value == null) return true;

            var v = value.value;

            // For example, Greater with comparable 3 and a value of 5 is true, while a value of 3
            // is false.
            switch (condition)
            {
                case Condition.Equal:
                    return v == comparable;
                case Condition.Greater:
                    return v > comparable;
                case Condition.GreaterOrEqual:
                    return v >= comparable;
                case Condition.Less:
                    return v < comparable;
                case Condition.LessOrEqual:
                    return v <= comparable;
            }

            // Any Condition value not listed in the cases gives false, so the object is left as it
            // is.
            return false;
        }
    }
}
