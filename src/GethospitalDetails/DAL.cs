namespace GethospitalDetails
{
    // Service1 only constructs it
    public class DAL
    {
    }
}
