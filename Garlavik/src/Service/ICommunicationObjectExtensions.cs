/*
 * Runs work against a WCF communication object and then shuts it down: Using closes the client
 * after the action succeeds, and its finally block aborts the client whenever the action or Close
 * throws.
 */
using System;
using System.ServiceModel;

namespace Garlavik.Service
{
	public static class ICommunicationObjectExtensions
	{
		public static void Using<T>(this T client, Action<T> action) where T : ICommunicationObject
		{
			bool clientClosed = false;
			try
			{
				action(client);
				client.Close();
				clientClosed = true;
			}
			finally
			{
				if (!clientClosed)
				{
					client.Abort();
				}
			}
		}

		public static void CloseOrAbort<T>(this T client) where T : ICommunicationObject
		{
			if (client != null)
			{
				try
				{
					client.Close();
				}
				finally
				{
					client.Abort();
				}
			}
		}
	}
}
