/*
 * Defines the Score record and static helpers that hash text with MD5 and turn a
 * semicolon-separated result string into Score records.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;


public struct Score{
    public int position;
    public string pseudoname;
    public int score;
    public string date;
    public string mode;
}


public class HighscoreTools
{
	public HighscoreTools(){
		
	}
	
	
	/// <summary>
	/// Hex-encodes the MD5 of the UTF-8 bytes; Convert.ToString gives lowercase hex, so 10 becomes
	/// "a", padded to "0a", and 16 bytes give exactly 32 characters.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
	    UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
		    hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
	}
	
	
	/// <summary>
	/// Integer division drops a trailing partial group, so a trailing ';' adds an empty element but
	/// no record, and an empty string yields none.
	/// </summary>
	public static List<Score> getDataScoreTransform(string data, int nbcolumn){
		
		string[] elements = data.Split(';');
		int nbelements =  elements.Length/nbcolumn;
		
		List<Score> myScoreList = new List<Score>();
		Score entry;
		
		for(int i=0; i<nbelements;i++){
			
			// int.Parse throws FormatException when a position or score field is not an integer.
			entry.position = int.Parse(elements[0+(i*nbcolumn)]);
			entry.pseudoname = elements[1+(i*nbcolumn)];
			entry.score = int.Parse(elements[2+(i*nbcolumn)]);
			entry.date = elements[3+(i*nbcolumn)];
			entry.mode = elements[4+(i*nbcolumn)];
			
			// Score is a struct, so Add stores a copy and reusing entry does not change earlier
			// entries.
			myScoreList.Add(entry);
			
		}
		return myScoreList;
	}
}
