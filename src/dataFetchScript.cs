/*
 * On Start, finds the DB object and asks it to fetch this game's ad settings from a URL built from
 * Account and gameAbbrev; DB's coroutine writes the result, and results only holds the pending
 * request.
 */
using UnityEngine;

class dataFetchScript : MonoBehaviour
{
	private DB db;
	public string gameAbbrev = string.Empty;
	public string Account = string.Empty;
	public WWW results;

	public void Start() {
		db = GameObject.Find ("DB").GetComponentInChildren<DB> ();		
		results = db.GET ("http://www.games.example/gamedata/" + Account + ".php?ID=" + gameAbbrev);
	}
}
