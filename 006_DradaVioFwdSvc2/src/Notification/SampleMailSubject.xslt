<?xml version="1.0" encoding="utf-8"?>
<!-- Mail subject: the number of events and the label of the watched folder. It reads the
     ArrayOfNotificationEntry document that NotificationEntryList.Serializer writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" encoding="utf-8" />
  <xsl:template match="/ArrayOfNotificationEntry">
    <xsl:text>Folder Watchdog Service 2: </xsl:text>
    <xsl:value-of select="count(NotificationEntry)" />
    <xsl:text> event(s) in </xsl:text>
    <xsl:value-of select="NotificationEntry[1]/Label" />
  </xsl:template>
</xsl:stylesheet>
