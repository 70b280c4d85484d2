/*
 * Shared PvP room data: a settable state, the room timestamp and a list of the ids of players who
 * have finished.
 */
using System.Collections.Generic;

public interface IPvPData
{
    PvPState State { get; set; }
    int RoomTimestamp { get; }
    
    void AddFinishedPlayer(int id);
    void UpdateFinishedPlayers(List<int> ids);

    IReadOnlyList<int> FinishedPlayers { get; }
}
