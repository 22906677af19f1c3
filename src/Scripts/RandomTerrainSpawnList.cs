/*
 * Queues terrain pieces in a fixed ring buffer of ten RandomPieceInfo slots. Add writes at the
 * head index and Pop reads and resets at the tail index, and both indices wrap back to zero.
 * StartList must run first, because it allocates and clears the slots. A slot whose terrainNum is
 * 11 counts as empty.
 */
using UnityEngine;

public struct RandomPieceInfo {
    public int terrainNum;
    public int objectToSpawn;
    public Vector2 extraSpawnDist;

    public void ClearInfo () {
        // A terrainNum of 11 is the value IsPieceAvailable reads as an empty slot.
        terrainNum = 11;
        objectToSpawn = 14;
        extraSpawnDist = new Vector2(0,0);
    } //end ClearInfo()
} //end RandomPieceInfo

public struct RandomTerrainSpawnList {
    private RandomPieceInfo[] terrainInfos;

    private int listHeadPos;
    private int listTailPos;
    private int MAX_SIZE;
    private int length;
    public int GetLength () { return length; }
    
    public void StartList () {
        MAX_SIZE = 10;
        terrainInfos = new RandomPieceInfo[MAX_SIZE];
        for ( int i = 0; i < MAX_SIZE; ++i ) {
            terrainInfos[i].ClearInfo ();
        }
        listHeadPos = listTailPos = 0;
        length = 0;
    } //end StartList()

    public bool IsPieceAvailable () {
        // This checks the tail slot rather than length. It stays false after StartList until Add
        // fills that slot.
        return ( terrainInfos[listTailPos].terrainNum != 11 );
    } //end IsPieceAvailable()

    public void Add ( RandomPieceInfo newInfo ) {
        // When the buffer is full, the new piece is dropped with a logged error and no slot is
        // overwritten.
        if ( length >= MAX_SIZE ) {
            Debug.LogError ("RandomTerrainSpawnList.Add() ERROR: array MAX_SIZE reached" );
            return;
        }
        terrainInfos[listHeadPos].terrainNum = newInfo.terrainNum;
        terrainInfos[listHeadPos].objectToSpawn = newInfo.objectToSpawn;
        terrainInfos[listHeadPos].extraSpawnDist = newInfo.extraSpawnDist;
        ++listHeadPos;
        // After slot 9 the head wraps back to slot 0.
        if ( listHeadPos > MAX_SIZE-1 ) {
            listHeadPos = 0;
        }
        ++length;
    } //end Add()

    public RandomPieceInfo Pop () {
        // RandomPieceInfo is a struct, so this copy survives the ClearInfo on the next line.
        RandomPieceInfo returnInfo = terrainInfos[listTailPos];
	    terrainInfos[listTailPos].ClearInfo ();
        --length;
        ++listTailPos;
        if ( listTailPos > MAX_SIZE-1) {
            listTailPos = 0;
        }
        return returnInfo;
    } //end Pop()

} //end RandomTerrainSpawnList
