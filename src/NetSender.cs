using System;
using System.IO;
using System.Reflection;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Common;

/// <summary>
/// One lobby request and its answer. Send queues the request on LobbySender; the reply, a
/// gc_compressed_ans, is unpacked into TAns and its result reported to LobbySender, which then
/// completes the request and the callback gets the answer. When no answer came (a failure that
/// LobbySender passes on instead of showing a popup), the callback gets a blank answer whose result
/// is the failure code.
/// </summary>
public class NetSender<TReq, TAns> where TReq : IObjectBase, new() where TAns : IObjectBase, new()
{
	static readonly MethodInfo getResult = typeof(TAns).GetMethod("GetResult", Type.EmptyTypes);
	static readonly MethodInfo setResult = typeof(TAns).GetMethod("SetResult", new[] { typeof(short) });

	private TReq req = new TReq();
	private TAns ans;

	public TReq GetReq()
	{
		return req;
	}

	public void Send(Action<TAns> onAnswer)
	{
		LobbySender.instance.Send(req, gc_compressed_ans.StaticTypeInfo().Id, Dispatch, (bool ret, short code) => {
			if (ans == null)
			{
				ans = new TAns();
				setResult.Invoke(ans, new object[] { code });
			}
			onAnswer(ans);
		});
	}

	void Dispatch(Link link, Stream stream)
	{
		gc_compressed_ans compressed = new gc_compressed_ans();
		TAns answer = new TAns();
		short code;
		if (compressed.Deserialize(stream) && answer.Deserialize(Util.DecompressServerAnswer(compressed.GetData())))
		{
			ans = answer;
			code = (short)getResult.Invoke(answer, null);
		}
		else
		{
			ans = default(TAns);
			code = ErrorCode.LOBBY_DESERIALIZE_ERROR;
		}
		LobbySender.instance.OnReceived(gc_compressed_ans.StaticTypeInfo().Id, code);
	}
}
