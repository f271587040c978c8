using System.IO;
using SpringCat.NET.Wave;
using tellalix.protocol;
using Xunit;

namespace Game.Tests
{
	public class ProtocolRoundTripTests
	{
		static byte[] Write(IObjectBase message)
		{
			var stream = new MemoryStream();
			Assert.True(message.Serialize(stream));
			return stream.ToArray();
		}

		static T Read<T>(byte[] bytes) where T : IObjectBase, new()
		{
			var message = new T();
			Assert.True(message.Deserialize(new MemoryStream(bytes)));
			return message;
		}

		[Fact]
		public void LoginRequestWritesItsSizeAndReadsBack()
		{
			var request = new gc_as_player_login_req();
			request.SetPlayerNo(1234567890123L);
			var info = new player_request_info();
			info.SetPropTable(PropColumn.platformno, 21);
			info.SetPropTable(PropColumn.version, 72);
			request.SetRequestInfo(info);
			// The ü checks text with a non-ASCII character, and the empty string must round-trip
			// too.
			request.SetTextTable(TextColumn.session_key, "token-ü");
			request.SetTextTable(TextColumn.device_model, "");

			byte[] bytes = Write(request);
			// Size() must equal the number of bytes written.
			Assert.Equal(request.Size(), bytes.Length);

			var back = Read<gc_as_player_login_req>(bytes);
			Assert.Equal(1234567890123L, back.GetPlayerNo());
			Assert.Equal(72, back.GetRequestInfo().GetPropTable(PropColumn.version));
			Assert.Equal("token-ü", back.GetTextTable(TextColumn.session_key));
			// Writing the read message again must give the same bytes, so no field is lost or
			// reordered.
			Assert.Equal(bytes, Write(back));
		}

		[Fact]
		public void AnswerWithNestedTablesInsideCompressedWrapperReadsBack()
		{
			var answer = new gc_ls_player_info_ans();
			answer.SetResult(ErrorCodeSuccess);
			var money = new player_money_info();
			money.SetPropTable(3, 500);
			answer.SetMoneyInfo(money);
			var car = new player_car_info();
			car.SetPropTable(1, 7);
			var cars = new player_car_table_info();
			cars.SetCarTable(11, car);
			answer.SetCarTableInfo(cars);
			answer.SetTextTable(TextColumn.nickname, "Racer");

			byte[] inner = Write(answer);
			Assert.Equal(answer.Size(), inner.Length);
			var wrapper = new gc_compressed_ans();
			// The wrapper carries the inner bytes, and both levels are checked for size.
			wrapper.SetData(inner);
			byte[] outer = Write(wrapper);
			Assert.Equal(wrapper.Size(), outer.Length);

			var back = Read<gc_ls_player_info_ans>(Read<gc_compressed_ans>(outer).GetData());
			Assert.Equal(ErrorCodeSuccess, back.GetResult());
			Assert.Equal(500, back.GetMoneyInfo().GetPropTable(3));
			Assert.Equal(7, back.GetCarTableInfo().GetCarTable()[11].GetPropTable(1));
			Assert.Equal("Racer", back.GetTextTable(TextColumn.nickname));
			Assert.Equal(inner, Write(back));
		}

		[Fact]
		public void GhostBytesReadBackAndATruncatedStreamIsRefused()
		{
			var ghost = new player_ghost_play_table_info();
			// 250 is above 127, so a signed byte read would change it.
			ghost.SetGhostInfo(new byte[] { 1, 2, 3, 250 });
			ghost.SetTextTable(2, "ghost");
			byte[] bytes = Write(ghost);
			Assert.Equal(ghost.Size(), bytes.Length);
			Assert.Equal(new byte[] { 1, 2, 3, 250 }, Read<player_ghost_play_table_info>(bytes).GetGhostInfo());

			// Every cut from 0 bytes, the empty stream, up to one byte short must fail to
			// deserialize.
			for (int cut = 0; cut < bytes.Length; cut++)
			{
				byte[] part = new byte[cut];
				System.Array.Copy(bytes, part, cut);
				Assert.False(new player_ghost_play_table_info().Deserialize(new MemoryStream(part)));
			}
		}

		const short ErrorCodeSuccess = Common.ErrorCode.SUCCESS;
	}
}
