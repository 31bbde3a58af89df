/*
 * Returns an accessor over one lazily created SharedResourceData. It also returns a per-thread
 * stream, built once by passing a manifest resource stream, a byte array and GetResourceKey's
 * string to Decompressor.Decompress.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

internal static class EmbeddedResources {
	private static SharedResourceData sharedData;
	/// <summary>
	/// Because this field is ThreadStatic, each thread builds and caches its own stream on its
	/// first call.
	/// </summary>
	[ThreadStatic] private static Stream decryptedStream;
	/// <summary>
	/// Synchronized locks the method, so concurrent first calls create only one SharedResourceData.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static SharedResourceAccessor GetSharedInstance() {
		if(sharedData == null) {
			sharedData = new SharedResourceData();
		}
		return new SharedResourceAccessor(sharedData);
	}
	public static string GetResourceKey() {
		return StringTable.Get(435773867);
	}
	public static Stream GetDecryptedStream() {
		if(decryptedStream == null) {
			decryptedStream = Decompressor.Decompress(typeof (EmbeddedResources).Assembly.GetManifestResourceStream("bccfef967b2b45ff5327c55cba93310c"), new byte[] {
				/* key placeholder */
			}, GetResourceKey());
		}
		return decryptedStream;
	}
}
