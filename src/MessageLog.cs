/*
 * Singleton list of the messages currently on screen. addMessage drops exact repeats and folds
 * similar messages into their shared condensed message. Otherwise it appends the message with a
 * fresh lifetime, and when the list grows past five it dismisses the oldest non-important message
 * that is still fully shown. update advances every message and removes at most one expired message
 * per call.
 */
using System.Collections.Generic;

namespace Planetbase
{
	public class MessageLog : Singleton<MessageLog>
	{
		private const int MaxMessages = 5;

		private List<Message> mMessages = new List<Message>();
		
		public void addMessage(Message message)
		{
			// Don't add duplicates.
			for (int i = 0; i < mMessages.Count; ++i)
			{
				// getDescription includes any " (xN)" suffix, so a condensed summary only matches
				// text carrying the same count.
				if (mMessages[i].getDescription() == message.getDescription()
					&& mMessages[i].getTargetSelectable() == message.getTargetSelectable())
				{
					return;
				}
			}

			// Condense existing similar messages.
			Message condensedMessage = message.getCondensedMessage();
			if (condensedMessage != null)
			{
				for (int i = 0; i < mMessages.Count; ++i)
				{
					Message m = mMessages[i];
					if (m == condensedMessage)
					{
						// A summary shown for more than 2 time units restarts its lifetime; a
						// newer one keeps its timer running.
						if (condensedMessage.getTimeElapsed() > 2.0f)
						{
							condensedMessage.init();
						}
						condensedMessage.setTargetPosition(message.getTargetPosition());
						condensedMessage.setCondensationCount(condensedMessage.getCondensationCount() + 1);
						return;
					}
					else if (m.getCondensedMessage() == condensedMessage)
					{
						// A second similar message replaces the first in its slot with the
						// summary, which starts at count 2 and points at the first message's
						// target.
						mMessages[i] = condensedMessage;
						if (condensedMessage.getTimeElapsed() > 2.0f)
						{
							condensedMessage.init();
						}
						condensedMessage.setTargetPosition(m.getTargetPosition());
						condensedMessage.setCondensationCount(2);
						return;
					}
				}
			}

			// A shared alert posted again shows for its full time again.
			message.init();
			mMessages.Add(message);
			// The list may stay above five for a while; dismiss only shortens a message, and
			// removal happens in update.
			if (mMessages.Count > MaxMessages)
			{
				// Scans from the front, so the earliest-added non-important message still fully
				// shown is the one dismissed.
				for (int i = 0; i < mMessages.Count; ++i)
				{
					if (!mMessages[i].hasFlag(Message.FlagImportant))
					{
						if (mMessages[i].getTimeLeft() > 0.5f)
						{
							mMessages[i].dismiss();
							break;
						}
					}
				}
			}
		}

		public void update(float timeStep)
		{
			// Update messages and remove expired ones.
			int count = mMessages.Count;
			for (int i = 0; i < count; ++i)
			{
				if (mMessages[i].update(timeStep) == true)
				{
					// At most one expired message goes per call; the break also keeps the loop off
					// the cached count after the list shrinks.
					mMessages.Remove(mMessages[i]);
					break;
				}
			}
		}

		public int getMessageCount()
		{
			return mMessages.Count;
		}

		public Message getMessage(int i)
		{
			return mMessages[i];
		}

		public bool contains(Message message)
		{
			return mMessages.Contains(message);
		}
	}
} // namespace Planetbase
