/*
 * Pumps the native network layer on every call, then returns unless the client reports being in
 * home. When it is in home, it checks the login channel and then the game channel: a reported
 * failure goes to the failure callback and skips that channel, otherwise queued messages are
 * copied out and handed to the message handler.
 */
using UnityEngine;

public class NetWorkModule
{
	//1秒中运行10次
	public static void RunTime()
	{
		//Step 1,process network
		DllApi.processNetwork();
		
		if(!Client.GetInstance().IsInHome())
			return;
		
		int[] arr_type = {MyConfig.SERVER_TYPE_LOGIN,MyConfig.SERVER_TYPE_GAME};
		for(int n=0;n<2;++n)
		{
			int cur_type = arr_type[n];

			//Step 2,check network failure
			if(cur_type == MyConfig.SERVER_TYPE_GAME)
			{
				int err = 0;
				if(DllApi.isBadNetwork(cur_type, ref err))
				{ //服务器没数据
					GameManager.networkFailtureCallback(err);
					continue;
				}
			}
			else if(cur_type == MyConfig.SERVER_TYPE_LOGIN)
			{
				int err = 0;
				if(DllApi.isLoginFailture(ref err))
				{ //登录链表无数据
					GameManager.networkFailtureCallback(err);
					continue;
				}
			}

			//Step 3,process message
			int count = 0;
			while(true)
			{
				int msg_size = DllApi.getNextMessageSize(cur_type);
				if(msg_size >= 0)
				{
					// The buffer has one spare byte beyond the reported size, so a size of zero
					// still gives a one-byte buffer.
					byte[] msg_bytes = new byte[msg_size+1];
					int msg = 0;
					if(DllApi.getNextMessage(cur_type,ref msg,ref msg_size,msg_bytes))
					{
						GameManager.processMessage(cur_type,msg,msg_size,msg_bytes); //发给消息中心
					}
				}
				else
				{                 
					break;
				}
				
				//控制并发量，最大为30*10
				if(count++ >= 30)
					break;
			}
			
		}

	}
}
