/*
 * Syncs a list of page records (url, title, date) with the entries listed on a site's index page.
 * RunCrawl downloads baseUrl + pagePath. It can go one level deeper into further index pages, and
 * it collects each entry's url and optional date. It then drops records whose url is no longer
 * listed and downloads only pages that are new or whose date changed, so it can read their titles.
 * Progress goes through messageQueue plus progress.ReportStatus, and cancellation is polled from
 * progress. Crawl failures are reported as text in ErrorMessage. When anything changed, the site
 * data is saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
#pragma warning disable 219
#pragma warning disable 162
#pragma warning disable 168

public sealed class PageCrawler
{
	private MainForm core;

	private BackgroundJob progress;

	private MainForm.ProgressMessage statusItem;

	/// <summary>
	/// The same list object the caller passed in the context, so every add, update and removal here
	/// changes the caller's list.
	/// </summary>
	private List<MainForm.UrlPack> pageList;

	private string baseUrl;

	private string pagePath;

	private string profileName;

	private string linkFileName;

	private MainForm.SiteTable knownSites;

	private MainForm.LinkTable knownLinks;

	private bool testMode;

	private Queue messageQueue;

	/// <summary>
	/// Empty after a clean run. RunCrawl checks it against string.Empty to stop early, so any
	/// non-empty value ends the crawl.
	/// </summary>
	public string ErrorMessage;

	/// <summary>
	/// True when includeSubDir was set or any record was removed, added or refetched, even if the
	/// crawl later failed.
	/// </summary>
	public bool Changed;

	public PageCrawler(PageCrawler.CrawlContext context)
	{

		this.core = context.Core;

		this.progress = context.Progress;

		this.statusItem = context.StatusItem;

		this.pageList = context.PageList;

		this.baseUrl = context.BaseUrl;

		this.pagePath = context.PagePath;

		this.profileName = context.ProfileName;

		this.linkFileName = context.LinkFileName;

		this.knownSites = context.KnownSites;

		this.knownLinks = context.KnownLinks;

		this.testMode = context.TestMode;

		this.messageQueue = context.MessageQueue;
	}

	/// <summary>
	/// With includeSubDir the page list is emptied first. IsKnownPage then finds nothing, so every
	/// entry is fetched as new, and the save at the end is forced.
	/// </summary>
	public void RunCrawl(bool includeSubDir)
	{

		string url;

		List<MainForm.PendingPage> siteIndexList;

		int retryNum;

		WebClient wc;

		IHtmlCollection<IElement> links;

		string body;

		IHtmlDocument doc;

		bool result;

		List<MainForm.PendingPage> tempUrlList;

		DateTime outDate;

		string tmp;

		HtmlParser parser;

		int i;

		int j2, k4;

		int j3;

		int limitCount;

		string[] urlSeparators;

		string[] dateSeparators;

		string[] titleSeparators;

		string[] urlParts;

		string[] dateParts;

		string[] titleParts;

		string innerHtml;

		bool isTimeout;

		bool showSlowNotice;

		ElapsedTimer timer;

		timer = new ElapsedTimer();

		tmp = string.Empty;

		result = includeSubDir;

		Changed = false;

		if (includeSubDir)
		{

			pageList.Clear();
		}

		// ServicePointManager is process-wide, so this protocol choice applies to every later
		// connection in the process.
		ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

		wc = new WebClient();

		wc.Encoding = Encoding.UTF8;

		wc.Proxy = null;

		// Turns off caching so each download returns the server's current copy, which the date
		// comparisons rely on.
		wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);

		wc.UseDefaultCredentials = true;

		wc.Headers.Add(StringTable.Get(435779306), StringTable.Get(435770506));

		wc.Headers.Add(StringTable.Get(435779691), ResourceStrings.LoadText087());

		wc.Headers.Add(StringTable.Get(435779709), StringTable.Get(435779976));

		ErrorMessage = string.Empty;

		// The slow-crawl notice is shown at most once and never in test mode.
		showSlowNotice = !testMode;

		PostProgress(ResourceStrings.LoadText137(), -1);

		try
		{

			// Runs exactly once. Each break leaves it early and continues with the save step after
			// the try.
			for (j3 = 0; j3 <= 0; j3++)
			{

				siteIndexList = new List<MainForm.PendingPage>();

				url = baseUrl + pagePath;

				tmp = url;

				// For urls with this prefix, an empty form is posted first. Any failure of that
				// post is ignored.
				if (url.StartsWith(StringTable.Get(435779596)))
				{

					try
					{

						System.Collections.Specialized.NameValueCollection vc = new System.Collections.Specialized.NameValueCollection();

						wc.UploadValues(url, vc);
					}

					catch (Exception)
					{

					}
				}

				retryNum = 0;

				// Each download is tried up to AppDefaults.DownloadRetries + 2 times with a 100
				// ms pause; after that the exception propagates to the outer catch.
				while (true)
				{

					try
					{

						AddRequestHeaders(ref wc);

						body = wc.DownloadString(url);

						break;
					}

					catch
					{

						if (retryNum <= AppDefaults.DownloadRetries)
						{

							retryNum++;

							System.Threading.Thread.Sleep(100);

							continue;
						}

						throw;
					}
				}

				// One parser is reused for every page in the run.
				parser = new HtmlParser();

				doc = parser.ParseDocument(body);

				// After splitting on these separators, element [1] is the text after the first
				// separator, and that is where the url, date or title is read from.
				urlSeparators = new string[] { StringTable.Get(435770520), StringTable.Get(435770532) };

				dateSeparators = new string[] { StringTable.Get(435770551), StringTable.Get(435770567) };

				titleSeparators = new string[] { StringTable.Get(435779048), StringTable.Get(435779289) };

				tempUrlList = new List<MainForm.PendingPage>();

				links = doc.QuerySelectorAll(StringTable.Get(435770582));

				// If the first selector matches, each match names a further index page, and
				// entries are gathered from all of those pages. Otherwise entries are read
				// directly from this page.
				if (links.Length != 0)
				{

					for (i = 0; i < links.Length; i++)
					{

						urlParts = links[i].InnerHtml.Split(urlSeparators, StringSplitOptions.None);

						StripAnchors(urlParts);

						if (links[i].InnerHtml.Contains(StringTable.Get(435770551)))
						{

							dateParts = links[i].InnerHtml.Split(dateSeparators, StringSplitOptions.None);

							StripAnchors(dateParts);

							if (DateTime.TryParse(dateParts[1], out outDate))
							{

								siteIndexList.Add(new MainForm.PendingPage(urlParts[1], outDate));
							}

							else
							{

								siteIndexList.Add(new MainForm.PendingPage(urlParts[1]));
							}
						}

						else
						{

							siteIndexList.Add(new MainForm.PendingPage(urlParts[1]));
						}
					}

					if (siteIndexList.Count == 0)
					{

						ErrorMessage = ResourceStrings.LoadText024() + StringTable.Get(435776770) + url;

						break;
					}

					// Entries from every sub-index page are merged into one tempUrlList.
					// Cancellation is checked after each page.
					for (i = 0; i < siteIndexList.Count; i++)
					{

						url = siteIndexList[i].url;

						tmp = url;

						retryNum = 0;

						while (true)
						{

							try
							{

								AddRequestHeaders(ref wc);

								body = wc.DownloadString(url);

								break;
							}

							catch
							{

								if (retryNum <= AppDefaults.DownloadRetries)
								{

									retryNum++;

									System.Threading.Thread.Sleep(100);

									continue;
								}

								throw;
							}
						}

						doc = parser.ParseDocument(body);

						links = doc.QuerySelectorAll(StringTable.Get(435770592));

						for (j2 = 0; j2 < links.Length; j2++)
						{

							innerHtml = links[j2].InnerHtml;

							urlParts = innerHtml.Split(urlSeparators, StringSplitOptions.None);

							StripAnchors(urlParts);

							// Excluded urls are skipped only in test mode. Outside test mode every
							// entry is kept.
							if (!testMode || !core.IsExcludedUrl(urlParts[1]))
							{

								// Normalized before it is stored, so later url comparisons use the
								// normalized form.
								urlParts[1] = core.NormalizeUrl(urlParts[1]);

								if (innerHtml.Contains(StringTable.Get(435770551)))
								{

									dateParts = innerHtml.Split(dateSeparators, StringSplitOptions.None);

									StripAnchors(dateParts);

									if (DateTime.TryParse(dateParts[1], out outDate))
									{

										tempUrlList.Add(new MainForm.PendingPage(urlParts[1], outDate));
									}

									else
									{

										tempUrlList.Add(new MainForm.PendingPage(urlParts[1]));
									}
								}

								else
								{

									tempUrlList.Add(new MainForm.PendingPage(urlParts[1]));
								}
							}
						}

						if (progress.IsCancellationRequested())
						{

							ErrorMessage = ResourceStrings.LoadText005();

							break;
						}
					}
				}

				else
				{

					links = doc.QuerySelectorAll(StringTable.Get(435770592));

					for (k4 = 0; k4 < links.Length; k4++)
					{

						innerHtml = links[k4].InnerHtml;

						urlParts = innerHtml.Split(urlSeparators, StringSplitOptions.None);

						StripAnchors(urlParts);

						if (!testMode || !core.IsExcludedUrl(urlParts[1]))
						{

							urlParts[1] = core.NormalizeUrl(urlParts[1]);

							if (innerHtml.Contains(StringTable.Get(435770551)))
							{

								dateParts = innerHtml.Split(dateSeparators, StringSplitOptions.None);

								StripAnchors(dateParts);

								if (DateTime.TryParse(dateParts[1], out outDate))
								{

									tempUrlList.Add(new MainForm.PendingPage(urlParts[1], outDate));
								}

								else
								{

									tempUrlList.Add(new MainForm.PendingPage(urlParts[1]));
								}
							}

							else
							{

								tempUrlList.Add(new MainForm.PendingPage(urlParts[1]));
							}
						}
					}
				}

				if (ErrorMessage != string.Empty)
				{

					break;
				}

				// At least two entries are needed. A listing with one or zero entries ends the run
				// with an error naming url and baseUrl.
				if (tempUrlList.Count <= 1)
				{

					ErrorMessage = ResourceStrings.LoadText062() + StringTable.Get(435776770) + url + StringTable.Get(435776770);
					ErrorMessage = ErrorMessage + StringTable.Get(435770606) + baseUrl;

					break;
				}

				// The base page is moved to the front before trimming, so it survives the limit.
				// For example, with a limit of 5 and 12 entries where baseUrl is at index 7, it is
				// swapped to index 0, indexes 5 to 11 are removed, and 5 entries remain.
				if (testMode && core.Config.siteInfoList[core.SiteIndex].useTestMode)
				{

					MoveTopPageFirst(tempUrlList);

					limitCount = core.Config.siteInfoList[core.SiteIndex].limitPageCount;

					if (tempUrlList.Count > limitCount)
					{

						tempUrlList.RemoveRange(limitCount, tempUrlList.Count - limitCount);
					}
				}

				// Runs before any page is fetched, so records that are no longer listed are gone
				// even if the crawl later stops.
				if (RemoveMissingPages(tempUrlList))
				{

					result = true;
				}

				PostProgress(ResourceStrings.LoadText134(), -1);

				for (j2 = 0; j2 < tempUrlList.Count; j2++)
				{

					url = tempUrlList[j2].url;

					outDate = tempUrlList[j2].date;

					isTimeout = false;

					// An unknown url counts as a change as soon as it is seen, before its download
					// is tried.
					if (!IsKnownPage(url))
					{

						result = true;

						tmp = url;

						retryNum = 0;

						while (true)
						{

							try
							{

								AddRequestHeaders(ref wc);

								body = wc.DownloadString(url);

								break;
							}

							catch
							{

								if (retryNum <= AppDefaults.DownloadRetries)
								{

									retryNum++;

									System.Threading.Thread.Sleep(100);

									continue;
								}

								// A new page that fails every attempt is skipped rather than
								// ending the crawl.
								isTimeout = true;

								break;
							}
						}

						if (isTimeout)
						{

							continue;
						}

						doc = parser.ParseDocument(body);

						links = doc.QuerySelectorAll(StringTable.Get(435779276));

						// links[0] is the first match for the title selector. The title is piece
						// [1] and needs at least three pieces; for example, a split into [a, b, c]
						// gives title b.
						titleParts = links[0].InnerHtml.Split(titleSeparators, StringSplitOptions.None);

						if (titleParts.Length >= 3)
						{

							AddPage(url, outDate, titleParts[1]);

							result = true;
						}

						else
						{

							// Any new page without a readable title stops the loop with an error
							// that includes url, baseUrl and the body length.
							ErrorMessage = ResourceStrings.LoadText069() + StringTable.Get(435776770) + url + StringTable.Get(435776770);
							ErrorMessage = ErrorMessage + StringTable.Get(435770606) + baseUrl + StringTable.Get(435770622) + body.Length.ToString();

							break;
						}
					}

					else
					{

						// Known pages are downloaded again only when their listed date differs
						// from the stored one.
						if (IsPageChanged(url, outDate))
						{

							result = true;

							tmp = url;

							retryNum = 0;

							while (true)
							{

								try
								{

									AddRequestHeaders(ref wc);

									body = wc.DownloadString(url);

									break;
								}

								catch
								{

									if (retryNum <= AppDefaults.DownloadRetries)
									{

										retryNum++;

										System.Threading.Thread.Sleep(100);

										continue;
									}

									// Unlike new pages, a changed page that fails every attempt
									// throws to the outer catch and ends the crawl.
									throw;
								}
							}

							doc = parser.ParseDocument(body);

							links = doc.QuerySelectorAll(StringTable.Get(435779276));

							titleParts = links[0].InnerHtml.Split(titleSeparators, StringSplitOptions.None);

							UpdatePage(url, outDate, titleParts[1]);
						}
					}

					// Integer percentage: after the 3rd of 8 entries it is (3 * 100) / 8 = 37.
					PostProgress(((j2 + 1) * 100) / tempUrlList.Count);

					progress.ReportStatus();

					if (progress.IsCancellationRequested())
					{

						ErrorMessage = ResourceStrings.LoadText005();

						break;
					}

					if (showSlowNotice && timer.ElapsedMilliseconds() > AppDefaults.SlowCrawlNoticeMs)
					{

						showSlowNotice = false;

						PostProgress(ResourceStrings.LoadText135());
					}
				}

				if (ErrorMessage != string.Empty)
				{

					break;
				}

				// Reached only when the loop finished with no error message.
				PostProgress(100);

				if (progress.IsCancellationRequested())
				{

					ErrorMessage = ResourceStrings.LoadText005();

					break;
				}
			}
		}

		catch (Exception e)
		{

			// tmp holds the last url that was attempted, so the message shows where the failure
			// happened.
			ErrorMessage = e.ToString() + StringTable.Get(435780235) + tmp;
		}

		finally
		{

			wc.Dispose();
		}

		Changed = result;

		// Saving happens whenever result is true, even after an error ended the crawl partway.
		if (result)
		{

			try
			{

				core.SaveSites(profileName);

				if (testMode)
				{

					// Link pruning runs only in test mode, after the sites are saved.
					PruneLinks(linkFileName);
				}
			}

			catch (Exception ee)
			{

				// Separates the save failure from an earlier crawl error when both are present.
				if (ErrorMessage != string.Empty)
				{

					ErrorMessage += StringTable.Get(435780440);
				}

				ErrorMessage = ErrorMessage + ResourceStrings.LoadText046() + StringTable.Get(435780440) + ee.ToString();
			}
		}
	}

	/// <summary>
	/// Called before every download attempt, retries included. It adds two of the three header
	/// pairs set at the start of RunCrawl.
	/// </summary>
	private void AddRequestHeaders(ref WebClient wc)
	{

		wc.Headers.Add(StringTable.Get(435779306), StringTable.Get(435770506));

		wc.Headers.Add(StringTable.Get(435779709), StringTable.Get(435779976));
	}

	/// <summary>
	/// Edits the array in place. An element containing the first marker is split on both markers
	/// and replaced by its third piece; for example, pieces [x, y, z, w] leave z. Elements with
	/// fewer than three pieces are left unchanged.
	/// </summary>
	private void StripAnchors(string[] tmpDt)
	{

		for (int i = 0; i < tmpDt.Length; i++)
		{

			if (tmpDt[i].Contains(StringTable.Get(435770385)))
			{

				string[] parts = tmpDt[i].Split(new string[] { StringTable.Get(435770385), StringTable.Get(435776688) }, StringSplitOptions.None);

				if (parts.Length >= 3)
				{

					tmpDt[i] = parts[2];
				}
			}
		}
	}

	/// <summary>
	/// Swaps the first entry matching baseUrl with index 0. If no entry matches, or there is at
	/// most one entry, the order stays as it is.
	/// </summary>
	private void MoveTopPageFirst(List<MainForm.PendingPage> tempList)
	{

		if (tempList.Count <= 1)
		{

			return;
		}

		MainForm.PendingPage temp0 = tempList[0];

		for (int i = 1; i < tempList.Count; i++)
		{

			if (core.UrlEquals(tempList[i].url, baseUrl))
			{

				tempList[0] = tempList[i];

				tempList[i] = temp0;

				break;
			}
		}
	}

	/// <summary>
	/// Queues a status text and percentage for the consumer of messageQueue, then signals it
	/// through ReportStatus. A percentage of -1 means there is no percentage.
	/// </summary>
	private void PostProgress(string status, int percentage)
	{

		messageQueue.Enqueue(new MainForm.ProgressMessage(status, percentage));

		progress.ReportStatus();
	}

	private void PostProgress(string status)
	{

		messageQueue.Enqueue(new MainForm.ProgressMessage(status, -1));

		progress.ReportStatus();
	}

	/// <summary>
	/// A null status means only the percentage is updated.
	/// </summary>
	private void PostProgress(int percentage)
	{

		messageQueue.Enqueue(new MainForm.ProgressMessage(null, percentage));

		progress.ReportStatus();
	}

	/// <summary>
	/// Removes from pageList every record whose url is not in tempUrlList, matching
	/// case-insensitively with the current culture, and logs each removal. Returns true if at least
	/// one record was removed.
	/// </summary>
	public bool RemoveMissingPages(List<MainForm.PendingPage> tempUrlList)
	{

		int j;

		int i = 0;

		bool isDel = false;

		// The index advances only when a record is kept, so the entry that shifts into a removed
		// slot is still checked.
		while (i < pageList.Count)
		{

			string url = pageList[i].url;

			bool flag = false;

			for (j = 0; j < tempUrlList.Count; j++)
			{

				if (string.Equals(tempUrlList[j].url, url, StringComparison.CurrentCultureIgnoreCase))
				{

					flag = true;

					break;
				}
			}

			if (flag == false)
			{

				core.AddLog(StringTable.Get(435770393) + pageList[i].url);

				pageList.RemoveAt(i);

				isDel = true;
			}

			else
			{

				i++;
			}
		}

		return isDel;
	}

	/// <summary>
	/// The title is HTML-decoded and then stripped of characters that are not allowed in XML. The
	/// record is appended without checking for an existing url.
	/// </summary>
	public void AddPage(string url, DateTime date, string title)
	{

		MainForm.UrlPack up = new MainForm.UrlPack();

		up.url = url;

		up.title = RemoveInvalidXmlChars(System.Web.HttpUtility.HtmlDecode(title));

		up.date = date;

		pageList.Add(up);
	}

	/// <summary>
	/// Updates only the first matching record. If the url is not found, nothing changes.
	/// </summary>
	public void UpdatePage(string url, DateTime date, string title)
	{

		title = RemoveInvalidXmlChars(System.Web.HttpUtility.HtmlDecode(title));

		for (int i = 0; i < pageList.Count; i++)
		{

			if (string.Equals(pageList[i].url, url, StringComparison.CurrentCultureIgnoreCase))
			{

				pageList[i].title = title;

				pageList[i].date = date;

				break;
			}
		}
	}

	/// <summary>
	/// Returns true for a url with no stored record and for any date difference, including a
	/// listing date that is missing on one side.
	/// </summary>
	public bool IsPageChanged(string url, DateTime date)
	{

		for (int i = 0; i < pageList.Count; i++)
		{

			if (string.Equals(pageList[i].url, url, StringComparison.CurrentCultureIgnoreCase))
			{

				if (pageList[i].date != date)
				{

					return true;
				}

				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns false whenever knownSites is empty, whatever pageList contains, so every entry then
	/// follows the new-page path.
	/// </summary>
	public bool IsKnownPage(string url)
	{

		if (knownSites.siteList.Count == 0)
		{

			return false;
		}

		foreach (MainForm.UrlPack siteUp in pageList)
		{

			if (string.Equals(siteUp.url, url, StringComparison.CurrentCultureIgnoreCase))
			{

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes link entries whose siteUrl matches no entry in knownSites, comparing
	/// case-insensitively. Links are saved only if something was removed.
	/// </summary>
	public void PruneLinks(string fileName)
	{

		if (knownSites == null || knownLinks == null)
		{

			return;
		}

		bool isDel = false;

		for (int i = 0; i < knownLinks.linkList.Count; i++)
		{

			string siteUrl = knownLinks.linkList[i].siteUrl;

			bool flag = false;

			for (int j = 0; j < knownSites.siteList.Count; j++)
			{

				if (string.Equals(knownSites.siteList[j].siteUrl, siteUrl, StringComparison.CurrentCultureIgnoreCase))
				{

					flag = true;

					break;
				}
			}

			if (flag == false)
			{

				knownLinks.linkList.RemoveAt(i);

				// Steps back so the entry that moved into slot i is checked next.
				i--;

				isDel = true;
			}
		}

		if (isDel)
		{

			core.SaveLinks(fileName);
		}
	}

	/// <summary>
	/// Keeps only characters allowed in XML 1.0 so titles can be saved. A surrogate pair is read as
	/// one code point, so characters in the 0x10000..0x10FFFF range are kept whole.
	/// </summary>
	private string RemoveInvalidXmlChars(string txt)
	{

		StringBuilder sb = new StringBuilder();

		string s = txt;

		int pos;

		char c;

		int r;

		for (pos = 0; pos < s.Length; pos++)
		{

			c = s[pos];

			// For a valid pair, r is the full code point. A lone surrogate gives r in the range
			// 0xD800 to 0xDFFF, which matches no allowed range, so it is dropped.
			r = char.IsSurrogatePair(s, pos) ? char.ConvertToUtf32(s, pos) : c;

			if ((r == 0x09 || r == 0x0A || r == 0x0D) ||
				  ((0x20 <= r) && (r <= 0xD7FF)) ||
				  ((0xE000 <= r) && (r <= 0xFFFD)) ||
				  ((0x10000 <= r) && (r <= 0x10FFFF)))
			{

				sb.Append(c);
				if (r > 0xFFFF)
				{
					// Copies the low surrogate as well and skips past it, so the pair stays
					// together.
					sb.Append(s[++pos]);
				}
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Carries the crawler's inputs. The constructor copies each field once, so later changes to
	/// the context do not reach an existing crawler, but the lists and tables stay shared objects.
	/// </summary>
	public sealed class CrawlContext
	{

		public MainForm Core;

		public BackgroundJob Progress;

		public MainForm.ProgressMessage StatusItem;

		public List<MainForm.UrlPack> PageList;

		public string BaseUrl;

		public string PagePath;

		public string ProfileName;

		public string LinkFileName;

		public MainForm.SiteTable KnownSites;

		public MainForm.LinkTable KnownLinks;

		public bool TestMode;

		public Queue MessageQueue;

		public CrawlContext()
		{
		}
	}
}
