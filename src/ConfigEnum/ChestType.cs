/// <summary>
/// Three chest kinds with explicit values 1, 2 and 3.
/// </summary>
public enum ChestType
{
    SILVER = 1,
    GOLD = 2,
    MAGIC = 3,
}
