public enum DevicesType
{
}
