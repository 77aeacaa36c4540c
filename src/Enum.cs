/// <summary>
///   Change CONTROL type from NAV to Tilt
/// </summary>
public enum ControlType
{
    WASD = 0,
    TILT,
};

public enum PickupType
{
    /// <summary>
    /// These values differ from SkillType after KOTL_BLAST: HOMING_MISSLE is 2 here but 3 in
    /// SkillType, so a cast between the two enums does not keep names.
    /// </summary>
    ICE_SPHERE,
    KOTL_BLAST,
    HOMING_MISSLE,
    /// <summary>
    /// TOTAL in each enum equals the number of members before it, here 3.
    /// </summary>
    TOTAL,
};

public enum SkillType
{
    ICE_SPHERE,
    KOTL_BLAST,
    /// <summary>
    /// The *_PARTS members are the pieces that the KOTL_BLAST and HOMING_MISSLE skills spawn.
    /// </summary>
    KOTL_PARTS,
    HOMING_MISSLE,
    HOMING_MISSLE_PARTS,
    TOTAL
};

public enum EnemyType
{
    MINION_1,
    TOTAL
};

public enum HeroType
{
    WARRIOR_1,
    TOTAL
};

public enum ParticleType
{
    HURT_RED,
    HURT_GREEN,
    HURT_BLUE,
    HURT_YELLOW,
    HURT_WHITE,
    TOTAL
};

public enum CharacterStatus
{
    NORMAL = 0,
    STUN,
    SLOW
};

public enum SpawnControllerType
{
    PLAYER = 0,
    ENEMY,
    TOTAL
};

public enum EnemyMoveType
{
    MOVE = 0,
    STATIONARY,
    HOMING,
    TOTAL
};

public enum SpawnFormationType
{
    RANDOM,
    LINE,
    CIRCLE,
    TOTAL
};

public enum PickupUsage
{
    ACTIVATE_IMMEDIATELY = 0,
    ACTIVATE_BY_TOUCH
};
