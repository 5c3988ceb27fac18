-- LanrotroApiSettings.ResultsApiKey (021 LanrotroApiSettingsMapping): the key 041 stores for the results upload.
alter table LanrotroApiSettings add column ResultsApiKey VARCHAR(255);
