<?xml version="1.0" encoding="utf-8"?>
<!-- Mail body: one HTML table row per event. It reads the ArrayOfNotificationEntry document that
     NotificationEntryList.Serializer writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" />
  <xsl:template match="/ArrayOfNotificationEntry">
    <html>
      <body>
        <p>
          <xsl:value-of select="NotificationEntry[1]/Label" />
          <xsl:text> (</xsl:text>
          <xsl:value-of select="NotificationEntry[1]/Path" />
          <xsl:text>)</xsl:text>
        </p>
        <table border="1">
          <tr><th>Time</th><th>Action</th><th>Name</th><th>Old name</th><th>Size</th><th>Details</th></tr>
          <xsl:for-each select="NotificationEntry">
            <tr>
              <td><xsl:value-of select="TimeStamp" /></td>
              <td><xsl:value-of select="Action" /></td>
              <td><xsl:value-of select="Name" /></td>
              <td><xsl:value-of select="OldName" /></td>
              <td><xsl:value-of select="FileSize" /></td>
              <td>
                <xsl:for-each select="CustomData/CustomData">
                  <xsl:value-of select="@Name" />=<xsl:value-of select="@Value" /><br />
                </xsl:for-each>
              </td>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
