/*
 * Platform codes with fixed explicit values; e_android is the default zero.
 */
namespace obritia.Login
{
    public enum Platform
    {
        e_android = 0,
        e_ios = 1,
		e_unity = 2,
		e_skt = 3,
    }
}
