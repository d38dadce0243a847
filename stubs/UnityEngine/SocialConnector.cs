// Stand-in for SocialConnector, the native share plugin: only the members SNS calls. Nothing leaves
// the machine; each post is recorded in SocialConnector.posts. StandIn.Launch clears them.
using System.Collections.Generic;

public static class SocialConnector
{
	public enum ServiceType { Twitter, Facebook }

	public sealed class Post
	{
		public ServiceType service;
		public string text, url, imagePath;
	}

	/// <summary>The posts asked for, in order.</summary>
	public static readonly List<Post> posts = new List<Post>();

	public static void PostMessage(ServiceType serviceType, string message, string url, string imagePath)
	{
		posts.Add(new Post { service = serviceType, text = message, url = url, imagePath = imagePath });
	}
}
