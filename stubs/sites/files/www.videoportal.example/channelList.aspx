<?xml version="1.0" encoding="utf-8"?>
<!-- Sites stand-in: the portal's channel list, one provider for each feed format. -->
<feeds>
  <provider id="YouTube"><feed id="Top Viewed Today" src="http://youtube.com/rss/global/top_viewed_today.rss" /></provider>
  <provider id="Google Video"><feed id="Popular" src="http://video.google.com/videofeed?type=popular&amp;output=rss" /></provider>
  <provider id="iFilm"><feed id="Top Clips" src="http://www.ifilm.com/rss/topclips.xml" /></provider>
  <provider id="Metacafe"><feed id="Top Videos" src="http://www.metacafe.com/rss/top.xml" /></provider>
  <provider id="Daily Motion"><feed id="Most Viewed" src="http://www.dailymotion.com/rss/visited/today" /></provider>
  <provider id="Grouper.com"><feed id="Featured" src="http://www.grouper.com/rss/featured.xml" /></provider>
</feeds>
