using UnityEngine;

namespace ERCharacter
{
    ///<summary>
    /// Base of every character: its state and how a hit injures it
    ///</summary>
    public class CharacterBase : MonoBehaviour
    {
        public eCharacterState m_eCharacterState = eCharacterState.ePSIdle;

        //A hit's stun force has to be over this to put the character into its injured animation
        public float m_fFlinchResistance = 2.0f;

        //Answers whether the hit injured the character; guarding takes no injury
        public bool AttemptInflictInjuryToMe(Vector3 a_InflictedTransformPos, ProjectileBase.sDamage a_DamageData, float a_fAttackPowerStat, bool a_bElemental)
        {
            if (m_eCharacterState == eCharacterState.ePSGuard || m_fFlinchResistance >= a_DamageData.f_sDStunForce)
            {
                return false;
            }

            m_eCharacterState = eCharacterState.ePSInjured;
            return true;
        }
    }
}
