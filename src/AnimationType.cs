/// <summary>
/// Animal animations; each value indexes Animal.aniStrs, which holds the clip name, so the order
/// must match it (RunToHitReactToRun plays "HitToRun", WoundWalk "WoundedWalk", AttackIng
/// "Attack", AttackDie "AttackDeath").
/// </summary>
public enum AnimationType
{
    Breathe_Heartbeat,
    DeathFront,
    DeathLeft,
    DeathRight,
    HitToRun,
    HitToWound,
    Idle1,
    Idle2,
    Idle3,
    Idle4,
    IdleToWalk,
    Run,
    RunDeath,
    RunDeathHeadLeft,
    RunDeathHeadRight,
    RunHitToWounded,
    RunToHitReactToRun,
    Vigilance,
    VigilanceToDeath,
    Walk,
    WalkToIdle,
    WoundedWalkHitReact,
    WoundWalk,
    fly,
    Glide,
    HitToDrop,
    Impact,
    Drop,
    AttackIng,
    AttackDie,
    HitTurn,
    TurnToIdle,
    TurnLeft,
    TurnRight,
    Stun
}
