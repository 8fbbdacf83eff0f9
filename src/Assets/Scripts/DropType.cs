// 掉落物的种类
public enum DropType
{
    /// <summary>
    /// DropTypeCoin is 0, the default for an unset DropType field.
    /// </summary>
    DropTypeCoin,
    DropTypeIncHP,
    DropTypeWeapon
}
