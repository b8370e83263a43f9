<!-- Sites stand-in: the portal page that counts a search; a search runs only when it answers. -->
