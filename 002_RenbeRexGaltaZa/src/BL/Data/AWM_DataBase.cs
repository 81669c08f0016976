namespace RenbeRex.GaltaZa.BL.Data
{
    public class AWM_DataBase
    {
    }
}
