CREATE TABLE IF NOT EXISTS Extra (tag TEXT PRIMARY KEY, value INTEGER DEFAULT 0, stringValue TEXT DEFAULT '');
INSERT OR IGNORE INTO Extra (tag, value, stringValue) VALUES ('Entrata', 0, '');
INSERT OR IGNORE INTO Extra (tag, value, stringValue) VALUES ('Meteo_citta', 0, '');
