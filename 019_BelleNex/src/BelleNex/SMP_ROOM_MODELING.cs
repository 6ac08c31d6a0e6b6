/*
 * Room models as power-of-two bits, with 0 meaning not available.
 */
namespace BelleNex {
public enum SMP_ROOM_MODELING {
    ROOM_NOT_AVAILABLE = 0,
    ROOM_CLOSE_SPEAKER = 1,
    ROOM_SMALL_ROOM = 2,
    ROOM_LARGE_ROOM = 4,
    ROOM_THEATER = 8,
}

}
