/*
 * Holds one chat entry made of a sender id, nickname, message text and timestamp, each a
 * read-write property, and formats them as one labeled text line.
 */
using System;
using UnityEngine;

public class ChattingMessage : MonoBehaviour
{
    private string mUserId;
    private string mNickName;
    private string mMessage;

    private long mTimestamp;

    /// <summary>
    /// Leaves the timestamp at its default of 0.
    /// </summary>
    public ChattingMessage(string userId, string nickName, string message)
    {
        mUserId = userId;
        mMessage = message;
        mNickName = nickName;
    }

    public ChattingMessage(string userId, string nickName, string message, long timestamp)
    {
        mUserId = userId;
        mMessage = message;
        mNickName = nickName;
        mTimestamp = timestamp;
    }

    public string UserId
    {
        get { return mUserId; }
        set { mUserId = value; }
    }

    public string NickName
    {
        get { return mNickName; }
        set { mNickName = value; }
    }

    public string Message
    {
        get { return mMessage; }
        set { mMessage = value; }
    }

    public long Timestamp
    {
        get { return mTimestamp; }
        set { mTimestamp = value; }
    }

    /// <summary>
    /// Joins the four fields with labels and ends with CR LF; user u1 with nickname racer saying hi
    /// and no timestamp gives userId:u1 nickName:racer message:hi timestamp:0.
    /// </summary>
    public override String ToString()
    {
        String result = 
            "userId:"+this.mUserId+" nickName:"+this.mNickName
            +" message:"+this.mMessage+" timestamp:"+this.mTimestamp+"\r\n";
        return result;
    }
}
