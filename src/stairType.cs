public enum stairType
{
    GOINGUP,
    GOINGDOWN
}
