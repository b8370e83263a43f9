<!-- Sites stand-in: the portal page that counts a channel being opened; the program reads no answer. -->
