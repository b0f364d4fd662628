// Replacement for the MessageBoxLib library, written from the game's calls: a queue of message
// boxes shown one at a time through the Guide.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace MessageBoxLib
{
    public static class MessageBox
    {
        class Message
        {
            public string Title;
            public string Text;
            public MessageBoxIcon Icon;
        }

        static readonly Queue<Message> messages = new Queue<Message>();
        static bool showing;

        public static void AddMessage(string title, string text, MessageBoxIcon icon)
        {
            Message message = new Message();
            message.Title = title;
            message.Text = text;
            message.Icon = icon;
            messages.Enqueue(message);
        }

        /// <summary>
        /// Shows the oldest queued message when none is on screen; does nothing otherwise or when
        /// the queue is empty.
        /// </summary>
        public static void ShowNextMessage()
        {
            if (showing || messages.Count == 0 || Guide.IsVisible) return;
            Message message = messages.Dequeue();
            showing = true;
            Guide.BeginShowMessageBox(PlayerIndex.One, message.Title, message.Text, new[] { "OK" }, 0, message.Icon, delegate(IAsyncResult result)
            {
                Guide.EndShowMessageBox(result);
                showing = false;
            }, null);
        }
    }
}
