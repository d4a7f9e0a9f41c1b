/*
 * Two room states; RS_Wait is zero, so it is the default.
 */
namespace obritia.Game
{
    public enum RoomState
    {
        RS_Wait,
        RS_Play,

    }
}
