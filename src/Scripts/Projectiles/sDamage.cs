namespace ProjectileBase
{
    ///<summary>
    /// What a hit carries to whatever it strikes
    ///</summary>
    public struct sDamage
    {
        public float f_sDHitBoxHeight;
        public float f_sDHitBoxWidth;
        public eElement eEl_sDElementType;
        public float f_sDAttackPower;
        public float f_sDXAxisAtkForce;
        public float f_sDYAxisAtkForce;
        public float f_sDDizzyPower;
        public float f_sDStunForce;
        public float f_sDBlockedStunForce;
        public float f_sDBlockedElementalDrain;
        public eAilment eA_sDAilmentType;
        public float f_sDAilmentProbability;
        public float f_sDRandomizeRange;

        //Zero every value before a hit is set up
        public void Initialize()
        {
            this = new sDamage();
        }
    }
}
