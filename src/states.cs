namespace Simple2dscrolling
{
    // The states of an object; the state setter only acts on one-step changes, so COLLIDING is NORMAL + 1
    enum states
    {
        IN_AIR,
        NORMAL,
        COLLIDING
    }
}
