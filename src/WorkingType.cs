public enum WorkingType
{
    Ride,
    Remote
}
